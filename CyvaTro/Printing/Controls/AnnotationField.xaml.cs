/*
 * Shows a finger's printable name on a print layout. Setting FingerPosition fires a callback that
 * replaces the control's Content with the name FingerName returns for that position.
 */
using System.Windows;
using System.Windows.Controls;
using CyvaTro.Efts.Classes;
using CyvaTro.Efts.Enums;

namespace CyvaTro.Printing.Controls
{
	/// <summary>
	/// Interaction logic for AnnotationField.xaml
	/// </summary>
	public partial class AnnotationField : UserControl
	{
		public static readonly DependencyProperty FingerPositionProperty =
			DependencyProperty.Register(nameof(FingerPosition), typeof(FingerPosition), typeof(AnnotationField),
										new PropertyMetadata(default(FingerPosition), new PropertyChangedCallback(PositionChangedCallback)));

		public AnnotationField()
		{
			InitializeComponent();
		}
		
		private static void PositionChangedCallback(DependencyObject source, DependencyPropertyChangedEventArgs e)
		{
			var position = (FingerPosition)e.NewValue;
			
			if (source is AnnotationField annotationField)
			{
				// Content is replaced outright, so any content set in XAML is lost once
				// FingerPosition changes. The callback does not run for the unchanged default, so
				// no name shows until a position is assigned.
				annotationField.Content = FingerName.GetFingerName(position);
			}
		}
		
		public FingerPosition FingerPosition
		{
			get => (FingerPosition)GetValue(FingerPositionProperty);
			set => SetValue(FingerPositionProperty, value);
		}
	}
}
