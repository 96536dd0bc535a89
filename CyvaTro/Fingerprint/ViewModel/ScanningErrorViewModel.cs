/*
 * Backs a scanning error dialog. It holds the text and button setup and closes the dialog through
 * CloseDialog, passing false for cancel and true for accept. Setting a scanner puts it into
 * warning mode and lets its physical stop and play buttons act as cancel and accept. Deactivation
 * turns warning mode off and removes those handlers.
 */
using System.ComponentModel.Composition;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using CyvaTro.Abstract;
using CyvaTro.Efts.Classes;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Extension;
using CyvaTro.Fingerprint.Abstract;
using CyvaTro.Fingerprint.Messages;
using CyvaTro.UI.ViewModel;

namespace CyvaTro.Fingerprint.ViewModel;

[Export(typeof(ScanningErrorViewModel))]
public class ScanningErrorViewModel : ViewModelBase
{
    private FingercyvaTroner _scanner;

    public string Title { get; set; }
    public string Heading { get; set; }
    public string Message { get; set; }
    public string CancelText { get; set; } = Properties.Resources.Cancel;
    public string AcceptText { get; set; } = Properties.Resources.OK;
    public bool CanCancel { get; set; } = true;
    public bool CanAccept { get; set; }
    /// <summary>
    /// Must be assigned before either command runs, since both call it directly.
    /// </summary>
    public IDialogResult CloseDialog { get; set; }

    /// <summary>
    /// A new command is created on each read; both commands just report which button was pressed.
    /// </summary>
    public ICommand CloseCommand => new RelayCommand(() =>
    {
        CloseDialog.ButtonPressed(false);
    });

    public ICommand AcceptCommand => new RelayCommand(() =>
    {
        CloseDialog.ButtonPressed(true);
    });

    public FingercyvaTroner Scanner
    {
        get
        {
            return _scanner;
        }

        // A null scanner is stored without hooking anything, so deactivation then has nothing to
        // undo.
        set
        {
            _scanner = value;
            if (_scanner != null)
            {
                _scanner.IsWarning = true;
                _scanner.StopButtonPressed += Scanner_StopButtonPressed;
                _scanner.PlayButtonPressed += Scanner_PlayButtonPressed;
            }
        }
    }

    private void Scanner_StopButtonPressed(object sender, EventArgs e)
    {
        CloseCommand.Execute(null);
    }

    private void Scanner_PlayButtonPressed(object sender, EventArgs e)
    {
        AcceptCommand.Execute(null);
    }

    /// <summary>
    /// Unhooking stops the scanner's events from reaching this dialog after it closes and clears
    /// the warning state set when the scanner was assigned.
    /// </summary>
    protected override void OnDeactivated()
    {
        base.OnDeactivated();
        if (_scanner != null)
        {
            _scanner.IsWarning = false;
            _scanner.StopButtonPressed -= Scanner_StopButtonPressed;
            _scanner.PlayButtonPressed -= Scanner_PlayButtonPressed;
        }
    }
}
