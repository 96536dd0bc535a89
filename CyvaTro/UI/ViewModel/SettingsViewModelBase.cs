/*
 * Edits a copy of a settings object. The constructor clones the settings into Settings, and
 * SaveChanges copies the edits back to the original, saves it and navigates back. ImportFile
 * navigates back only when the settings report a successful import.
 */
using System.ComponentModel.Composition;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using CyvaTro.Models;

namespace CyvaTro.UI.ViewModel
{
    public class SettingsViewModelBase<S> : ViewModelBase
        where S : SettingsBase<S>, new()
    {
        protected readonly S _settings;
        public SettingsViewModelBase() { }

        public SettingsViewModelBase(S settings)
        {
            _settings = settings;
            // Bindings change only the clone, so leaving without SaveChanges discards the edits.
            Settings = _settings.Clone();
        }

        public S Settings { get; }

        public virtual RelayCommand<object> SaveChanges =>
            new RelayCommand<object>((object commandParams) =>
            {
                _settings.Copy(Settings);
                _settings.Save();
                GoBack?.Execute(null);
            });

        public RelayCommand ImportFile =>
            new RelayCommand(() =>
            {
                // The import acts on the original settings, not the clone shown for editing.
                if (_settings.ImportFile())
                {
                    GoBack?.Execute(null);
                }
            });

        [Import("Go Back")]
        public ICommand GoBack { get; set; }
    }
}
