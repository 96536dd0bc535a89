/*
 * Empty observable state type for the fingerprint summary step view model.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace CyvaTro.Lite.ViewModel.Steps;

public class FingerprintSummaryControlState : ObservableObject
{
}
