/*
 * MEF-exported settings view model for background removal; the importing constructor hands the
 * composed RemoveBackgroundSettings to SettingsViewModelBase, while the parameterless constructor
 * passes none.
 */
using System.ComponentModel.Composition;
using CyvaTro.Photograph.Face.Models;
using CyvaTro.UI.ViewModel;

namespace CyvaTro.Photograph.Face.ViewModels;

[Export(typeof(RemoveBackgroundSettingsViewModel))]
[PartCreationPolicy(CreationPolicy.NonShared)]
public class RemoveBackgroundSettingsViewModel : SettingsViewModelBase<RemoveBackgroundSettings>
{
    public RemoveBackgroundSettingsViewModel()
    {
    }

    [ImportingConstructor]
    public RemoveBackgroundSettingsViewModel(RemoveBackgroundSettings removeBackgroundSettings)
        : base(removeBackgroundSettings)
    {
    }
}
