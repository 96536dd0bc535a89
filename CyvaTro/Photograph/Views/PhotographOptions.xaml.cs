/*
 * Options panel exported with Options metadata "Photograph", the value PhotographPage.OptionsPage
 * names. Each instance gets its own PhotographOptionsViewModel as its DataContext.
 */
using System.Windows.Controls;
using System.ComponentModel.Composition;
using CyvaTro.UI;
using CyvaTro.Photograph.ViewModels;

namespace CyvaTro.Photograph.Views;

[Export(typeof(UserControl))]
[ExportMetadata("Options", "Photograph")]
[PartCreationPolicy(CreationPolicy.NonShared)]
public partial class PhotographOptions : UserControl
{
  public PhotographOptions()
  {
    InitializeComponent();
  }

  [Import]
  public PhotographOptionsViewModel ViewModel
  {
    get => DataContext as PhotographOptionsViewModel;
    set => DataContext = value;
  }
}
