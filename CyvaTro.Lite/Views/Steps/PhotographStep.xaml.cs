/*
 * Code-behind for the photograph step, tagged with the StepViewModel attribute, written here by
 * its full class name, naming PhotographStepViewModel; BaseStep handles load and unload.
 */
using CyvaTro.Lite.Attributes;
using CyvaTro.Lite.ViewModel.Core;
using CyvaTro.Lite.ViewModel.Steps;
using CyvaTro.Lite.Views.Steps.Controls;
using System.Timers;
using System.Windows;
using System.Windows.Controls;

namespace CyvaTro.Lite.Views.Steps
{
    /// <summary>
    /// Interaction logic for PhotographStep.xaml
    /// </summary>
    [StepViewModelAttribute(typeof(PhotographStepViewModel))]
    public partial class PhotographStep : BaseStep
    {
        public PhotographStep()
        {
            InitializeComponent();
        }


    }
}
