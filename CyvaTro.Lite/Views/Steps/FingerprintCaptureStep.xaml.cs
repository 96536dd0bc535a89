/*
 * Code-behind for the fingerprint capture step, tagged with the StepViewModel attribute naming
 * FingerprintCaptureStepViewModel; load and unload forwarding comes from BaseStep.
 */
using CyvaTro.Lite.Attributes;
using CyvaTro.Lite.ViewModel.Steps;
using CyvaTro.Lite.Views.Steps.Controls;
using System.Windows;
using System.Windows.Controls;

namespace CyvaTro.Lite.Views.Steps
{
    /// <summary>
    /// Interaction logic for FingerprintCaptureStep.xaml
    /// </summary>
    [StepViewModel(typeof(FingerprintCaptureStepViewModel))]
    public partial class FingerprintCaptureStep : BaseStep
    {
        public FingerprintCaptureStep()
        {
            InitializeComponent();
        }
    }
}
