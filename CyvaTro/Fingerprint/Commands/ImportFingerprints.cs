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
    private readonly IEftsFileInfo eftsFileInfo;

    [ImportingConstructor]
    public ImportFingerprints(IEftsFileInfo _eftsFileInfo)
    {
        eftsFileInfo = _eftsFileInfo;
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
        openFileDialog.Filter = @"EFTS Files (*.efts)|*.eft;*.efts|All Files (*.*)|*.*";
        if (openFileDialog.ShowDialog() != DialogResult.OK)
            return;
        EftsFile fingerprintsEftsFile = new(openFileDialog.FileName) { Validation = eftsFileInfo.EftsFile.Validation };
        eftsFileInfo.EftsFile.Fingerprints04.Clear();
        eftsFileInfo.EftsFile.Fingerprints14.Clear();
        eftsFileInfo.EftsFile.Signatures08.Clear();
        eftsFileInfo.EftsFile.SetField<Efts.Validation.RecordTypes.Type01.NTR>(fingerprintsEftsFile.GetField<Efts.Validation.RecordTypes.Type01.NTR>());
        eftsFileInfo.EftsFile.SetField<Efts.Validation.RecordTypes.Type01.NSR>(fingerprintsEftsFile.GetField<Efts.Validation.RecordTypes.Type01.NSR>());
        eftsFileInfo.EftsFile.SetField<Efts.Validation.RecordTypes.Type02.DPR>(DateTime.Today);
        eftsFileInfo.EftsFile.SetColumn<Efts.Validation.RecordTypes.Type02.IMA.MAK>(fingerprintsEftsFile.GetColumn<Efts.Validation.RecordTypes.Type02.IMA.MAK>());
        eftsFileInfo.EftsFile.SetColumn<Efts.Validation.RecordTypes.Type02.IMA.MODL>(fingerprintsEftsFile.GetColumn<Efts.Validation.RecordTypes.Type02.IMA.MODL>());
        eftsFileInfo.EftsFile.SetColumn<Efts.Validation.RecordTypes.Type02.IMA.SERNO>(fingerprintsEftsFile.GetColumn<Efts.Validation.RecordTypes.Type02.IMA.SERNO>());
        foreach (IRecord record in fingerprintsEftsFile.Fingerprints04)
            eftsFileInfo.EftsFile.Fingerprints04.Add(record);
        foreach (IRecord record in fingerprintsEftsFile.Fingerprints14)
            eftsFileInfo.EftsFile.Fingerprints14.Add(record);
        foreach (IRecord record in fingerprintsEftsFile.Signatures08)
            eftsFileInfo.EftsFile.Signatures08.Add(record);
    }
}
