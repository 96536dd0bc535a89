/*
 * WPF control whose FingerPosition dependency property sets the text of the XAML's Annotation
 * element through FingerName.GetFingerName. Stretch, GetFromSlaps and the two text alignment
 * properties are plain dependency properties with defaults None, false and Center. They have no
 * callbacks, so this code-behind does not react to them.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using CyvaTro.Efts.Classes;
using CyvaTro.Efts.Enums;

namespace CyvaTro.Printing.Controls;

/// <summary>
/// Interaction logic for FingerprintField.xaml
/// </summary>
public partial class FingerprintField : UserControl
{
    public FingerprintField() {
        InitializeComponent();
    }

    /// <summary>
    /// The default is default(FingerPosition), and WPF calls the change callback only when the
    /// value actually changes. A field left at that default, or set to it explicitly, therefore
    /// keeps whatever Annotation text the XAML gives it.
    /// </summary>
    public static readonly DependencyProperty FingerPositionProperty =
        DependencyProperty.Register("FingerPosition", typeof(FingerPosition), typeof(FingerprintField),
        new PropertyMetadata(default(FingerPosition), PositionChangedCallback));

    public FingerPosition FingerPosition {
        get { return (FingerPosition)GetValue(FingerPositionProperty); }
        set { SetValue(FingerPositionProperty, value); }
    }

    private static void PositionChangedCallback(DependencyObject source, DependencyPropertyChangedEventArgs e) {
        // The cast cannot fail, because the registration restricts values to FingerPosition.
        FingerPosition position = (FingerPosition)e.NewValue;
        if (source is FingerprintField field) {
            field.Annotation.Text = FingerName.GetFingerName(position);
        }
    }



    /// <summary>
    /// Stretch.None is the WPF value that leaves content at its natural size, without scaling.
    /// </summary>
    public static readonly DependencyProperty StretchProperty =
        DependencyProperty.Register("Stretch", typeof(Stretch), typeof(FingerprintField),
        new PropertyMetadata(Stretch.None));

    public Stretch Stretch {
        get { return (Stretch)GetValue(StretchProperty); }
        set { SetValue(StretchProperty, value); }
    }

    public static readonly DependencyProperty GetFromSlapsProperty =
        DependencyProperty.Register("GetFromSlaps", typeof(bool), typeof(FingerprintField),
        new PropertyMetadata(false));

    public bool GetFromSlaps {
        get { return (bool)GetValue(GetFromSlapsProperty); }
        set { SetValue(GetFromSlapsProperty, value); }
    }

    /// <summary>
    /// Both text alignment properties default to Center on their own axis.
    /// </summary>
    public static readonly DependencyProperty TextVerticalAlignmentProperty =
        DependencyProperty.Register("TextVerticalAlignment", typeof(VerticalAlignment), typeof(FingerprintField),
        new PropertyMetadata(VerticalAlignment.Center));

    public VerticalAlignment TextVerticalAlignment {
        get { return (VerticalAlignment)GetValue(TextVerticalAlignmentProperty); }
        set { SetValue(TextVerticalAlignmentProperty, value); }
    }

    public static readonly DependencyProperty TextHorizontalAlignmentProperty =
        DependencyProperty.Register("TextHorizontalAlignment", typeof(HorizontalAlignment), typeof(FingerprintField),
        new PropertyMetadata(HorizontalAlignment.Center));

    public HorizontalAlignment TextHorizontalAlignment {
        get { return (HorizontalAlignment)GetValue(TextHorizontalAlignmentProperty); }
        set { SetValue(TextHorizontalAlignmentProperty, value); }
    }
}
