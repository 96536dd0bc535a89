/*
 * Extends the WPF Image with a bindable integer Dpi dependency property that defaults to 0. The
 * control itself never reads the value.
 */
using System.Windows;
using System.Windows.Controls;

namespace CyvaTro.Printing.Controls
{
	public partial class BackgroundImage : Image
	{
		public static readonly DependencyProperty DpiProperty =
			DependencyProperty.Register(nameof(Dpi), typeof(int), typeof(BackgroundImage),
										new PropertyMetadata(0));
		
		public BackgroundImage()
		{
			InitializeComponent();
		}
		
		public int Dpi
		{
			get => (int)GetValue(DpiProperty);
			set => SetValue(DpiProperty, value);
		}
	}
}
