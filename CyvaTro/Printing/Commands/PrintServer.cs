using System.ComponentModel.Composition;
using System.Windows.Input;

using CyvaTro.Abstract;
using CyvaTro.Printing.Services;
using CyvaTro.Printing.Views;


namespace CyvaTro.Printing.Commands;
/// <summary>
/// Prints the fingerprint cards of the EFTS files given as parameter as a print server: only certified printers are
/// offered and the enhancement options are hidden. The client is charged for the cards.
/// </summary>
[Export("Print Server", typeof(ICommand))]
internal class PrintServer : ICommand
{
    private readonly PrintServerService _printServerService;
    private readonly IFileLocations _fileLocations;

    [ImportingConstructor]
    public PrintServer(PrintServerService printServerService, IFileLocations fileLocations)
    {
        _printServerService = printServerService;
        _fileLocations = fileLocations;
    }

    /// <summary>
    /// The answer is re-queried on WPF's RequerySuggested, not when the service's CanPrint changes.
    /// </summary>
    public bool CanExecute(object parameter)
    {
        return _printServerService.CanPrint;
    }

    public async void Execute(object parameter)
    {
        var fileNames = PrintFiles.GetFileNames(parameter, _fileLocations);
        // With no files, no dialog is shown.
        if (fileNames.Length == 0) return;

        var dialog = new PrintCardDialogCondensed();
        // The flag is set before Initialize, so Initialize runs in print-server mode.
        dialog.ViewModel.IsPrintServer = true;
        dialog.ViewModel.Initialize();

        // A dialog closed without a result counts as cancelled.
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
