/*
 * Photograph page exported under PageName "Photograph", with its own PhotographViewModel as the
 * DataContext. It overrides BasePage to name the "Photograph" options panel and to turn navigation
 * on.
 */
using System.ComponentModel.Composition;
using CyvaTro.Photograph.ViewModels;
using CyvaTro.UI;
using CyvaTro.UI.Views.Pages;
using System.Windows.Controls;

namespace CyvaTro.Photograph.Views;

[Export(typeof(UserControl))]
[ExportMetadata("PageName", "Photograph")]
[PartCreationPolicy(CreationPolicy.NonShared)]
public partial class PhotographPage : BasePage
{
  public PhotographPage()
  {
    InitializeComponent();
  }

  [Import]
  public PhotographViewModel ViewModel
  {
    get => DataContext as PhotographViewModel;
    set => DataContext = value;
  }

  public override string OptionsPage { get; } = "Photograph";

  public override bool ShowNavigation => true;
}
