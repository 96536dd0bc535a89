/*
 * Exposes the current step and the kind and direction of the transition as bindable dependency
 * properties, plus a ViewModel shortcut that reads and writes DataContext.
 */
using CyvaTro.Lite.Abstract.Core;
using CyvaTro.Lite.Models;
using CyvaTro.Lite.ViewModel.Core;
using CyvaTro.Lite.ViewModel.Steps.Controls;
using CyvaTro.Lite.Views.Shared.Content;
using System.Windows;
using System.Windows.Controls;

namespace CyvaTro.Lite.Views.Steps.Controls
{
    /// <summary>
    /// Interaction logic for StepContainer.xaml
    /// </summary>
    public partial class StepContainer : UserControl
    {
        public StepContainer()
        {
            InitializeComponent();
        }

        public StepContainerViewModel ViewModel
        {
            // Returns null whenever DataContext holds anything other than a
            // StepContainerViewModel, including a value inherited from a parent element.
            get => this.DataContext as StepContainerViewModel;
            // Setting this replaces DataContext, which also changes the binding source for every
            // child that inherits it.
            set => this.DataContext = value;
        }

        public IStepViewModel Step
        {
            get => (IStepViewModel) GetValue(StepProperty);
            set => SetValue(StepProperty, value);
        }

        public TransitionType TransitionType
        {
            get => (TransitionType)GetValue(TransitionTypeProperty);
            set => SetValue(TransitionTypeProperty, value);
        }
        
        public TransitionDirection TransitionDirection
        {
            get => (TransitionDirection)GetValue(TransitionDirectionProperty);
            set => SetValue(TransitionDirectionProperty, value);
        }

        /// <summary>
        /// No metadata, so Step is null until it is set or bound.
        /// </summary>
        public static readonly DependencyProperty StepProperty =
            DependencyProperty.Register("Step", typeof(IStepViewModel), typeof(StepContainer));

        /// <summary>
        /// Defaults to Horizontal when nothing sets the property.
        /// </summary>
        public static readonly DependencyProperty TransitionTypeProperty =
            DependencyProperty.Register("TransitionType", typeof(TransitionType), typeof(StepContainer), new PropertyMetadata(TransitionType.Horizontal));
        
        /// <summary>
        /// Defaults to Next when nothing sets the property.
        /// </summary>
        public static readonly DependencyProperty TransitionDirectionProperty =
            DependencyProperty.Register("TransitionDirection", typeof(TransitionDirection), typeof(StepContainer), new PropertyMetadata(TransitionDirection.Next));
    }
}
