/*
 * Code-behind for the fingerprint summary step, tagged with the StepViewModel attribute naming
 * FingerprintSummaryStepViewModel; load and unload forwarding comes from BaseStep.
 */
using CyvaTro.Lite.Attributes;
using CyvaTro.Lite.ViewModel.Steps;
using CyvaTro.Lite.Views.Steps.Controls;
using System.Windows;
using System.Windows.Controls;

namespace CyvaTro.Lite.Views.Steps
{
    /// <summary>
    /// Interaction logic for FingerprintSummaryStep.xaml
    /// </summary>
    [StepViewModel(typeof(FingerprintSummaryStepViewModel))]
    public partial class FingerprintSummaryStep : BaseStep
    {
        public FingerprintSummaryStep()
        {
            InitializeComponent();
        }
    }
}
