/*
 * Exposes ObservableRecipient's protected OnDeactivated as a public Cleanup method.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace CyvaTro.UI.ViewModel
{
    public class ViewModelBase : ObservableRecipient
    {
        public void Cleanup()
        {
            OnDeactivated();
        }
    }
}
