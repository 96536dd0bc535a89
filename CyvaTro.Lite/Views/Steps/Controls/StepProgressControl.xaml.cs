/*
 * Progress indicator for a sequence of steps: the owner supplies the full step list and the active
 * step through two dependency properties, and the control keeps no other state in code.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using CyvaTro.Lite.ViewModel.Steps;
using CyvaTro.Lite.ViewModel.Steps.Controls;
using CyvaTro.Lite.Models;
using CyvaTro.Lite.Abstract.Core;

namespace CyvaTro.Lite.Views.Steps.Controls
{
    /// <summary>
    /// Interaction logic for StepProgressControl.xaml
    /// </summary>
    public partial class StepProgressControl : UserControl
    {
        public StepProgressControl()
        {
            InitializeComponent();
        }

        public IEnumerable<IStepViewModel> Steps
        {
            get => (IEnumerable<IStepViewModel>) GetValue(StepsProperty);
            set => SetValue(StepsProperty, value);
        }
        
        public IStepViewModel ActiveStep
        {
            get => (IStepViewModel) GetValue(ActiveStepProperty);
            set => SetValue(ActiveStepProperty, value);
        }

        /// <summary>
        /// Neither property has metadata, so both default to null; the casts in the getters then
        /// yield null without error.
        /// </summary>
        public static readonly DependencyProperty StepsProperty =
            DependencyProperty.Register("Steps", typeof(IEnumerable<IStepViewModel>), typeof(StepProgressControl));
        public static readonly DependencyProperty ActiveStepProperty =
            DependencyProperty.Register("ActiveStep", typeof(IStepViewModel), typeof(StepProgressControl));
    }
}
