/*
 * Code-behind for the pre-photograph step, tagged with the StepViewModel attribute naming
 * PrePhotographStepViewModel; load and unload forwarding comes from BaseStep.
 */
using CyvaTro.Lite.Attributes;
using CyvaTro.Lite.ViewModel.Steps;
using CyvaTro.Lite.Views.Steps.Controls;
using System.Windows;
using System.Windows.Controls;

namespace CyvaTro.Lite.Views.Steps
{
    /// <summary>
    /// Interaction logic for PrePhotographStep.xaml
    /// </summary>
    [StepViewModel(typeof(PrePhotographStepViewModel))]
    public partial class PrePhotographStep : BaseStep
    {
        public PrePhotographStep()
        {
            InitializeComponent();
        }
    }
}
