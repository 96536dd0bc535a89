/*
 * A BaseStep view whose code only loads its XAML; the StepViewModel attribute names
 * AnnotationsStepViewModel as the view model it shows.
 */
using CyvaTro.Lite.Attributes;
using CyvaTro.Lite.ViewModel.Steps;
using CyvaTro.Lite.Views.Steps.Controls;

namespace CyvaTro.Lite.Views.Steps
{
    /// <summary>
    /// Interaction logic for AnnotationsStep.xaml
    /// </summary>
    [StepViewModel(typeof(AnnotationsStepViewModel))]
    public partial class AnnotationsStep : BaseStep
    {
        public AnnotationsStep()
        {
            InitializeComponent();
        }
    }
}
