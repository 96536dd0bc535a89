/*
 * Shows, as a modal dialog, the channeling results for the TCN of the open EFTS file's
 * transaction. The command is enabled only while a file is open.
 */
using System.ComponentModel.Composition;
using System.Windows.Input;

using CyvaTro.Abstract;
using CyvaTro.UI.Views.Dialogs;

namespace CyvaTro.Station.Commands;

/// <summary>Shows the channeling results of the open enrollment's TCN.</summary>
[Export("Response Channeling", typeof(ICommand))]
internal class ResponseChanneling : ICommand
{
    private readonly IEftsFileInfo _eftsFileInfo;

    [ImportingConstructor]
    public ResponseChanneling(IEftsFileInfo eftsFileInfo)
    {
        _eftsFileInfo = eftsFileInfo;
    }

    public bool CanExecute(object parameter) => _eftsFileInfo.EftsFile is not null;

    /// <summary>
    /// This reads EftsFile.Transaction.TCN, so it relies on CanExecute having confirmed that a file
    /// exists.
    /// </summary>
    public void Execute(object parameter) => new ResultDialog(_eftsFileInfo.EftsFile.Transaction.TCN).ShowDialog();

    public event EventHandler CanExecuteChanged
    {
        add => CommandManager.RequerySuggested += value;
        remove => CommandManager.RequerySuggested -= value;
    }
}
