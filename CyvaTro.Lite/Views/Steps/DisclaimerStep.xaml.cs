/*
 * A BaseStep view whose code only loads its XAML; the StepViewModel attribute names
 * DisclaimerStepViewModel as the view model it shows.
 */
using CyvaTro.Lite.Attributes;
using CyvaTro.Lite.ViewModel.Steps;
using CyvaTro.Lite.Views.Steps.Controls;

namespace CyvaTro.Lite.Views.Steps
{
    /// <summary>
    /// Interaction logic for DisclaimerStep.xaml
    /// </summary>
    [StepViewModel(typeof(DisclaimerStepViewModel))]
    public partial class DisclaimerStep : BaseStep
    {
        public DisclaimerStep()
        {
            InitializeComponent();
        }
    }
}
