/*
 * User control exposing one extra content slot, HorizontalContent, as a plain dependency property
 * that its markup or its owner can fill.
 */
using System.Windows;
using System.Windows.Controls;

namespace CyvaTro.Lite.Views.Steps.Controls
{
    /// <summary>
    /// Interaction logic for ControlContainer.xaml
    /// </summary>
    public partial class ControlContainer : UserControl
    {
        public ControlContainer()
        {
            InitializeComponent();
        }

        public object HorizontalContent
        {
            get => GetValue(HorizontalContentProperty);
            set => SetValue(HorizontalContentProperty, value);
        }

        /// <summary>
        /// Registered without metadata, so the default is null and any object type is accepted.
        /// </summary>
        public static readonly DependencyProperty HorizontalContentProperty =
            DependencyProperty.Register("HorizontalContent", typeof(object), typeof(ControlContainer));
    }
}
