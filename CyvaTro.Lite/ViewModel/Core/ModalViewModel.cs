/*
 * Base for modal dialog view models, holding a message, a detail list, button choices and one
 * shared button command. Clicking a button records its value as the modal window's DialogResult
 * and then closes the modal through AppNavigationService. Loaded, Validate and Unloaded are no-op
 * hooks for derived modals.
 */
using CyvaTro.Lite.Abstract.Core;
using CyvaTro.Lite.Models.Modals;
using CyvaTro.Lite.Services;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Input;

namespace CyvaTro.Lite.ViewModel.Core
{
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public abstract class ModalViewModel : BaseViewModel, IModalViewModel
    {
        private string _message;

        public virtual void Close()
        {
            AppNavigationService.CloseModal();
        }

        public virtual void Loaded()
        {

        }

        public virtual bool Validate()
        {
            return true;
        }

        public virtual void Unloaded()
        {

        }

        public string Message
        {
            get => _message;
            set => SetProperty(ref _message, value);
        }
        public ObservableCollection<string> Details { get; set; } = new ObservableCollection<string>();
        public void AddDetail(string detail)
        {
            this.Details.Add(detail);
        }

        /// <summary>
        /// The list is cleared first, so passing null leaves the details empty rather than keeping
        /// the old entries.
        /// </summary>
        public void SetDetails(IEnumerable<string> details)
        {
            Details.Clear();

            if (details == null)
            {
                return;
            }

            foreach(string detail in details)
            {
                Details.Add(detail);
            }
        }

        public List<ModalButton> ButtonTypes { get; set; }

        private ICommand _buttonClickedCommand;
        public virtual ICommand ButtonClickedCommand
        {
            get
            {
                // The command is created on first read and then cached. While the modal window is
                // loaded, the clicked button's Value becomes its DialogResult before closing;
                // otherwise the modal is only closed and no result is set.
                return _buttonClickedCommand ?? (_buttonClickedCommand = new CommunityToolkit.Mvvm.Input.RelayCommand<ModalButton>((btn) =>
                {
                    if (App.ModalWindow.IsLoaded == false)
                    {
                        Close();
                        
                    }
                    else
                    {
                        App.ModalWindow.DialogResult = btn.Value;
                        Close();
                    }
                }));
            }
        }
    }
}
