/*
 * Backs a yes/no/cancel warning dialog. Each command calls an action the owner assigns, and a new
 * command object is built on every read. Message and Canceled are plain properties that raise no
 * change notification.
 */
using CommunityToolkit.Mvvm.Input;
using System;
using System.ComponentModel.Composition;
using System.Windows.Input;

namespace CyvaTro.UI.ViewModel
{
    [Export(typeof(WarningsViewModel))]
    public class WarningsViewModel : ViewModelBase
    {
        public string Message { get; set; }
        public bool Canceled { get; set; }

        public ICommand Yes => new RelayCommand(() => { YesAction(); });

        public Action YesAction { get; set; }

        public ICommand No => new RelayCommand(() => { NoAction(); });
        
        public Action NoAction { get; set; }

        public ICommand Cancel => new RelayCommand(() => { CancelAction(); });

        public Action CancelAction { get; set; }
    }
}
