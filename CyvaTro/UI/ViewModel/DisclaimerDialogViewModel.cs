/*
 * Holds one acknowledgement flag for a disclaimer dialog, raising change notification through
 * SetProperty; NonShared gives every importer a new instance.
 */
using System.ComponentModel.Composition;

namespace CyvaTro.UI.ViewModel
{
    [Export(typeof(DisclaimerDialogViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class DisclaimerDialogViewModel : ViewModelBase
    {
        public DisclaimerDialogViewModel() { }

        private bool _acknowledged;
        public bool Acknowledged
        {
            get => _acknowledged;
            set => SetProperty(ref _acknowledged, value);
        }
    }
}
