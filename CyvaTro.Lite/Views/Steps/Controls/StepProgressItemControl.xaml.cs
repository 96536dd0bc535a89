/*
 * One marker in a step progress display, driven by dependency properties: two flags for visited
 * and active state, a progress fraction, and brushes for the visited and active looks, each with
 * its own default.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using CyvaTro.Lite.ViewModel.Steps;
using CyvaTro.Lite.ViewModel.Steps.Controls;
using CyvaTro.Lite.Models;

namespace CyvaTro.Lite.Views.Steps.Controls
{
    /// <summary>
    /// Interaction logic for StepProgressItemControl.xaml
    /// </summary>
    public partial class StepProgressItemControl : UserControl
    {
        public StepProgressItemControl()
        {
            InitializeComponent();
        }

        public bool Visited
        {
            get => (bool) GetValue(VisitedProperty);
            set => SetValue(VisitedProperty, value); 
        }
        
        public bool IsActive
        {
            get => (bool) GetValue(IsActiveProperty);
            set => SetValue(IsActiveProperty, value); 
        }
        
        /// <summary>
        /// Stored as float, so values set from code must be float; a double would be rejected by
        /// the property system.
        /// </summary>
        public float ProgressPercentage
        {
            get => (float) GetValue(ProgressPercentageProperty);
            set => SetValue(ProgressPercentageProperty, value); 
        }

        public SolidColorBrush BackgroundVisited
        {
            get => (SolidColorBrush) GetValue(BackgroundVisitedProperty);
            set => SetValue(BackgroundVisitedProperty, value); 
        }
        
        public SolidColorBrush BackgroundActive
        {
            get => (SolidColorBrush) GetValue(BackgroundActiveProperty);
            set => SetValue(BackgroundActiveProperty, value); 
        }


        /// <summary>
        /// Both flags start false, so a new item counts as neither visited nor active until set or
        /// bound.
        /// </summary>
        public static readonly DependencyProperty VisitedProperty =
            DependencyProperty.Register(
                "Visited", 
                typeof(bool), 
                typeof(StepProgressItemControl)
            , new PropertyMetadata(false));
        
        
        public static readonly DependencyProperty IsActiveProperty =
            DependencyProperty.Register(
                "IsActive", 
                typeof(bool), 
                typeof(StepProgressItemControl)
                , new PropertyMetadata(false)
            );
        /// <summary>
        /// The default uses a float literal because the property system requires the default to
        /// match the registered type; 0.30 without the suffix is a double and the registration
        /// would throw.
        /// </summary>
        public static readonly DependencyProperty ProgressPercentageProperty =
            DependencyProperty.Register(
                "ProgressPercentage", 
                typeof(float), 
                typeof(StepProgressItemControl)
                , new PropertyMetadata(0.30f)
            );

        /// <summary>
        /// The hex string is parsed once when the type initialises; the converter returns object,
        /// hence the unboxing cast to Color, and that single brush is the default for every item
        /// that sets no brush of its own.
        /// </summary>
        public static readonly DependencyProperty BackgroundVisitedProperty =
            DependencyProperty.Register(
                "BackgroundVisited", 
                typeof(SolidColorBrush), 
                typeof(StepProgressItemControl)
                , new PropertyMetadata(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#DDD")))
            );

        public static readonly DependencyProperty BackgroundActiveProperty =
            DependencyProperty.Register(
                "BackgroundActive", 
                typeof(SolidColorBrush), 
                typeof(StepProgressItemControl)
                , new PropertyMetadata(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFFFF")))
            );
    }
}
