/*
 * Exports an always-enabled command that replaces the fingerprint content of the current EFTS file
 * with the content of a file the user picks. After the dialog is confirmed, the chosen file is
 * loaded with the current file's Validation and the current file's 04, 14 and 08 record lists are
 * cleared. The NTR, NSR and IMA MAK, MODL and SERNO values are then copied across, DPR is set to
 * today, and every record from the chosen file is appended.
 */
using CyvaTro.Efts;
using CyvaTro.Efts.Abstract;
using CyvaTro.Efts.Classes;
using CyvaTro.Abstract;
using System;
using System.ComponentModel.Composition;
using System.Windows.Forms;
using System.Windows.Input;

namespace CyvaTro.Fingerprint.Commands;

[Export("Import Fingerprints", typeof(ICommand))]
internal class ImportFingerprints : ICommand
{
    private readonly IEftsFileInfo _eftsFileInfo;

    [ImportingConstructor]
    public ImportFingerprints(IEftsFileInfo eftsFileInfo)
    {
        _eftsFileInfo = eftsFileInfo;
    }

    public bool CanExecute(object parameter)
    {
        return true;
    }

    public event EventHandler CanExecuteChanged
    {
        add => CommandManager.RequerySuggested += value;
        remove => CommandManager.RequerySuggested -= value;
    }

    public void Execute(object parameter)
    {
        OpenFileDialog openFileDialog = new();
        // The first filter matches both the .eft and .efts extensions; the second shows any file.
        openFileDialog.Filter = @"EFTS Files (*.efts)|*.eft;*.efts|All Files (*.*)|*.*";
        // Cancelling or closing the dialog leaves the current file untouched.
        if (openFileDialog.ShowDialog() != DialogResult.OK)
            return;
        EftsFile fingerprintsEftsFile = new(openFileDialog.FileName) { Validation = _eftsFileInfo.EftsFile.Validation };
        // Clearing before copying means the result holds only the imported records, with no merge.
        // If loading the chosen file above throws, nothing has been cleared yet.
        _eftsFileInfo.EftsFile.Fingerprints04.Clear();
        _eftsFileInfo.EftsFile.Fingerprints14.Clear();
        _eftsFileInfo.EftsFile.Signatures08.Clear();
        _eftsFileInfo.EftsFile.SetField<Efts.Validation.RecordTypes.Type01.NTR>(fingerprintsEftsFile.GetField<Efts.Validation.RecordTypes.Type01.NTR>());
        _eftsFileInfo.EftsFile.SetField<Efts.Validation.RecordTypes.Type01.NSR>(fingerprintsEftsFile.GetField<Efts.Validation.RecordTypes.Type01.NSR>());
        _eftsFileInfo.EftsFile.SetField<Efts.Validation.RecordTypes.Type02.DPR>(DateTime.Today);
        _eftsFileInfo.EftsFile.SetColumn<Efts.Validation.RecordTypes.Type02.IMA.MAK>(fingerprintsEftsFile.GetColumn<Efts.Validation.RecordTypes.Type02.IMA.MAK>());
        _eftsFileInfo.EftsFile.SetColumn<Efts.Validation.RecordTypes.Type02.IMA.MODL>(fingerprintsEftsFile.GetColumn<Efts.Validation.RecordTypes.Type02.IMA.MODL>());
        _eftsFileInfo.EftsFile.SetColumn<Efts.Validation.RecordTypes.Type02.IMA.SERNO>(fingerprintsEftsFile.GetColumn<Efts.Validation.RecordTypes.Type02.IMA.SERNO>());
        foreach (IRecord record in fingerprintsEftsFile.Fingerprints04)
            _eftsFileInfo.EftsFile.Fingerprints04.Add(record);
        foreach (IRecord record in fingerprintsEftsFile.Fingerprints14)
            _eftsFileInfo.EftsFile.Fingerprints14.Add(record);
        foreach (IRecord record in fingerprintsEftsFile.Signatures08)
            _eftsFileInfo.EftsFile.Signatures08.Add(record);
    }
}
