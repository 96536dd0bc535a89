/*
 * Opens, as a modal dialog, the validation-file download for the TOT of the open enrollment's
 * type. The command is enabled only while an EFTS file is open.
 */
using System.ComponentModel.Composition;
using System.Windows.Input;

using CyvaTro.Abstract;
using CyvaTro.UI.Views.Dialogs;

namespace CyvaTro.Station.Commands;

/// <summary>Downloads the validation files of the open enrollment's type (its TOT) that changed on the server.</summary>
[Export("Download Validation Files", typeof(ICommand))]
internal class DownloadValidationFiles : ICommand
{
    private readonly IEftsFileInfo _eftsFileInfo;

    [ImportingConstructor]
    public DownloadValidationFiles(IEftsFileInfo eftsFileInfo)
    {
        _eftsFileInfo = eftsFileInfo;
    }

    /// <summary>
    /// NamedCommand calls CanExecute(null) before Execute, so the menu entry does nothing until a
    /// file is open.
    /// </summary>
    public bool CanExecute(object parameter) => _eftsFileInfo.EftsFile is not null;

    /// <summary>
    /// This expects EnrollmentMode and its EnrollmentType to be set whenever EftsFile is.
    /// </summary>
    public void Execute(object parameter) => new ValidationFilesDownloadDialog(_eftsFileInfo.EnrollmentMode.EnrollmentType.TOT).ShowDialog();

    public event EventHandler CanExecuteChanged
    {
        add => CommandManager.RequerySuggested += value;
        remove => CommandManager.RequerySuggested -= value;
    }
}
