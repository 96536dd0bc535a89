using System.ComponentModel.Composition;
using System.Windows.Input;

using CyvaTro.Abstract;
using CyvaTro.Printing.Services;
using CyvaTro.Printing.Views;


namespace CyvaTro.Printing.Commands;
/// <summary>
/// Prints the fingerprint cards of the saved transactions given as parameter (an EFTS file name or a list of them),
/// with the settings chosen in the print dialog, charging the client for the cards.
/// </summary>
[Export("Print Transaction", typeof(ICommand))]
internal class PrintTransaction : ICommand
{
    private readonly PrintServerService _printServerService;
    private readonly IFileLocations _fileLocations;

    [ImportingConstructor]
    public PrintTransaction(PrintServerService printServerService, IFileLocations fileLocations)
    {
        _printServerService = printServerService;
        _fileLocations = fileLocations;
    }

    public bool CanExecute(object parameter)
    {
        return _printServerService.CanPrint;
    }

    public async void Execute(object parameter)
    {
        var fileNames = PrintFiles.GetFileNames(parameter, _fileLocations);
        if (fileNames.Length == 0) return;

        // This is the full dialog. It is not put into print-server mode.
        var dialog = new PrintCardDialog();

        // Closing the dialog without a result prints nothing.
        if (!dialog.ShowDialog().GetValueOrDefault()) return;

        await PrintFiles.PrintAsync(_printServerService, dialog.ViewModel.PrintingOptions, fileNames);
    }

    public event EventHandler? CanExecuteChanged
    {
        // Forwarding to RequerySuggested lets WPF re-evaluate CanExecute after input events.
        add => CommandManager.RequerySuggested += value;
        remove => CommandManager.RequerySuggested -= value;
    }
}
