/*
 * Pairs an official and a subject signature child and copies their capture providers into the
 * SignatureViewModel found in DataContext. It also keeps the saved BMP-format setting in step with
 * the official device. Imports come from the shared MEF container in the constructor, so
 * AdministrationSettings is set before AssignSignatureProviders runs.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows.Controls;
using CyvaTro.Abstract;
using CyvaTro.Models;
using CyvaTro.Signature.ViewModel;
using CyvaTro.UI;

namespace CyvaTro.Signature.Views.UserControls;

/// <summary>
/// Interaction logic for DualSignaturesControl.xaml
/// </summary>
[Export(typeof(UserControl))]
[PartCreationPolicy(CreationPolicy.NonShared)]
public partial class DualSignaturesControl : UserControl, IDisposable
{
    [Import]
    public IMessageBox MessageBox { get; set; }

    [Import]
    public AdministrationSettings AdministrationSettings { get; set; }

    public DualSignaturesControl() 
    { 
        InitializeComponent();
        AttributedModelServices.SatisfyImportsOnce(MEF.Container, this);
    }

    public SignatureViewModel ViewModel
    {
        get { return DataContext as SignatureViewModel; }
        set { DataContext = value; }
    }
    
    /// <summary>
    /// DataContext must already be a SignatureViewModel. The setting is flipped only when the
    /// official provider exists and its format differs: a saved false with IsBMPFormat true becomes
    /// true and is saved, while a null provider leaves it alone.
    /// </summary>
    public void AssignSignatureProviders()
    {
        ViewModel.OfficialSignatureControl = OfficialSignature.SignatureProvider;
        ViewModel.SubjectSignatureControl = SubjectSignature.SignatureProvider;

        if (OfficialSignature.SignatureProvider != null && AdministrationSettings.UseBMPFormatForSignatures != OfficialSignature.SignatureProvider.IsBMPFormat)
        {
            AdministrationSettings.UseBMPFormatForSignatures = !AdministrationSettings.UseBMPFormatForSignatures;
            AdministrationSettings.Save();
        }
    }

    #region IDisposable Method

    public void Dispose()
    {
        OfficialSignature.Dispose();
        SubjectSignature.Dispose();
    }

    #endregion
}
