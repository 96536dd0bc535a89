/*
 * Exports an ICommand named "Print Page" that shows MitrePrintDialog. If the user confirms, it
 * passes the dialog's printing options to one of three injected services, chosen by the selected
 * Mitre option.
 */
using System.ComponentModel.Composition;
using System.Windows.Input;

using CyvaTro.Printing.Abstract;
using CyvaTro.Printing.Enums;
using CyvaTro.Printing.Views;


namespace CyvaTro.Printing.Commands;
[Export("Print Page", typeof(ICommand))]
internal class MitrePrint : ICommand
{
    private IMitrePrintA8Service? _mitrePrintA8Service;
    private IMitrePrintEftService? _mitrePrintEftService;
    private IMitrePrintCalibrateService? _mitrePrintCalibrateService;

    [System.ComponentModel.Composition.ImportingConstructor]
    public MitrePrint(IMitrePrintA8Service _mitrePrintA8Service,
                      IMitrePrintEftService _mitrePrintEftService,
                      IMitrePrintCalibrateService _mitreCalibrateService)
    {
        this._mitrePrintA8Service = _mitrePrintA8Service;
        this._mitrePrintEftService = _mitrePrintEftService;
        this._mitrePrintCalibrateService = _mitreCalibrateService;
    }

    /// <summary>
    /// The command is always enabled, but CanExecuteChanged still forwards to
    /// CommandManager.RequerySuggested.
    /// </summary>
    public bool CanExecute(object parameter)
    {
        return true;
    }

    /// <summary>
    /// The method is async void because ICommand.Execute must return void, so the caller cannot
    /// await the EFT print.
    /// </summary>
    public async void Execute(object parameter)
    {
        var dialog = new MitrePrintDialog();

        // A false or null dialog result ends the command without printing anything.
        if (!dialog.ShowDialog().GetValueOrDefault()) return;

        // Aloi and Wu share the EFT service, which also receives the option so it can tell them
        // apart.
        switch (dialog.ViewModel.MitrePrintOptions)
        {
            case MitrePrintOptions.Aloi:
            case MitrePrintOptions.Wu:
                await _mitrePrintEftService!.ExecuteAsync(dialog.ViewModel.PrintingOptions, dialog.ViewModel.MitrePrintOptions);
                break;
            case MitrePrintOptions.TestTarget:
                _mitrePrintA8Service!.Execute(dialog.ViewModel.PrintingOptions);
                break;
            case MitrePrintOptions.Calibrate:
                _mitrePrintCalibrateService!.Execute(dialog.ViewModel.PrintingOptions);
                break;
        }
    }

    /// <summary>
    /// Hooks into WPF's RequerySuggested so command sources re-query CanExecute.
    /// </summary>
    public event EventHandler? CanExecuteChanged
    {
        add => CommandManager.RequerySuggested += value;
        remove => CommandManager.RequerySuggested -= value;
    }
}
