/*
 * Checklist entry that broadcasts a CheckListUpdatedMessage on the default weak messenger whenever
 * its check state actually changes.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using CyvaTro.UI.Messages;

namespace CyvaTro.UI.Model.Controls
{
    public class CheckListItem : ObservableObject
    {
        private string _name;
        private bool _isChecked;

        public string Name
        {
            get => _name;
            set => SetProperty(ref _name, value);
        }

        public bool IsChecked
        {
            get => _isChecked;
            set
            {
                // SetProperty returns false for an unchanged value, so assigning the same state
                // again sends nothing.
                if (SetProperty(ref _isChecked, value)) WeakReferenceMessenger.Default.Send(new CheckListUpdatedMessage());
            }
        }
    }
}
