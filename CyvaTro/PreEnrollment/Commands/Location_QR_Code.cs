/*
 * An exported MEF command that asks the location QR popup's view model to build its QR image and
 * then shows the popup as a modal dialog. It can always run, and its CanExecuteChanged rides on
 * WPF's RequerySuggested.
 */
using System.ComponentModel.Composition;
using System.Windows.Input;
using CyvaTro.PreEnrollment.Views;

namespace CyvaTro.PreEnrollment.Commands;

[Export("Location QR Code", typeof(ICommand))]
class LocationQRCode : ICommand
{
    public bool CanExecute(object parameter)
    {
        return true;
    }

    public void Execute(object parameter)
    {
        var popup = new LocationQRPopup();
        popup.ViewModel?.Initialize();
        popup.ShowDialog();
    }

    public event EventHandler CanExecuteChanged
    {
        add { CommandManager.RequerySuggested += value; }
        remove { CommandManager.RequerySuggested -= value; }
    }
}
