/*
 * Empty observable state type for the introduction step view model.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace CyvaTro.Lite.ViewModel.Steps;

public class IntroductionControlState : ObservableObject
{
}
