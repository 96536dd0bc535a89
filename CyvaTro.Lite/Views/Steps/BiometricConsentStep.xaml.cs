/*
 * A BaseStep view whose code only loads its XAML; the StepViewModel attribute names
 * BiometricConsentStepViewModel as the view model it shows.
 */
using CyvaTro.Lite.Attributes;
using CyvaTro.Lite.ViewModel.Steps;
using CyvaTro.Lite.Views.Steps.Controls;

namespace CyvaTro.Lite.Views.Steps
{
    /// <summary>
    /// Interaction logic for BiometricConsentStep.xaml
    /// </summary>
    [StepViewModel(typeof(BiometricConsentStepViewModel))]
    public partial class BiometricConsentStep : BaseStep
    {
        public BiometricConsentStep()
        {
            InitializeComponent();
        }
    }
}
