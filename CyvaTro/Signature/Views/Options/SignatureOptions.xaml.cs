/*
 * Exports a new options panel per import under the name "Signature", which SignaturePage and
 * SimpleSignaturePage both return as OptionsPage, and keeps its imported view model in
 * DataContext.
 */
using System.ComponentModel.Composition;
using System.Windows.Controls;
using CyvaTro.Signature.ViewModel;
using CyvaTro.UI;

namespace CyvaTro.Signature.Views.Options;

/// <summary>
/// Interaction logic for SignatureOptions.xaml
/// </summary>
[Export(typeof(UserControl))]
[ExportMetadata("Options", "Signature")]
[PartCreationPolicy(CreationPolicy.NonShared)]
public partial class SignatureOptions : UserControl
{
    [Import]
    public SignatureOptionsViewModel ViewModel
    {
        get { return DataContext as SignatureOptionsViewModel; }
        set { DataContext = value; }
    }

    public SignatureOptions()
    {
        InitializeComponent();
    }
}
