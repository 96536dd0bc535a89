/*
 * Code-behind for the introduction step, tagged with the StepViewModel attribute naming
 * IntroductionStepViewModel; load and unload forwarding comes from BaseStep.
 */
using CyvaTro.Lite.Attributes;
using CyvaTro.Lite.ViewModel.Steps;
using CyvaTro.Lite.Views.Steps.Controls;
using System.Windows;
using System.Windows.Controls;

namespace CyvaTro.Lite.Views.Steps
{
    /// <summary>
    /// Interaction logic for IntroductionStep.xaml
    /// </summary>
    [StepViewModel(typeof(IntroductionStepViewModel))]
    public partial class IntroductionStep : BaseStep
    {
        public IntroductionStep()
        {
            InitializeComponent();
        }
    }
}
