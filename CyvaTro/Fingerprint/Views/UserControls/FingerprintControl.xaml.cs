/*
 * A WPF user control that shows one finger position and gets its view model from the MEF container
 * when one is available. The ViewModel property stores the view model in DataContext, so XAML
 * bindings and later reads use the same object. The FingerPosition and ShowDescription dependency
 * properties copy each changed value into the view model. The other dependency properties only
 * hold styling values on the control. Dispose passes disposal on to whichever view model the
 * DataContext holds at that moment.
 */
#nullable enable

using System;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Media;
using CyvaTro.Efts.Enums;
using CyvaTro.Fingerprint.ViewModel;
using CyvaTro.UI;
using static CyvaTro.Efts.Enums.FingerPosition;

namespace CyvaTro.Fingerprint.Views.UserControls
{
    /// <summary>
    /// Interaction logic for FingerprintControl.xaml
    /// </summary>
    public partial class FingerprintControl : IDisposable
    {
        public FingerprintControl()
        {
            // Builds the XAML tree before the import runs. Because the import assigns DataContext,
            // bindings created here are re-evaluated against the injected view model once it
            // arrives.
            InitializeComponent();
            // When no container is set, no import happens and ViewModel stays null unless
            // DataContext is assigned or inherited from a parent.
            if (MEF.Container is not null)
            {
                MEF.Container.SatisfyImportsOnce(this);
            }
        }

        /// <summary>
        /// MEF sets this property through its setter, so the import also replaces DataContext. The
        /// getter returns null whenever DataContext holds any other type, including an object
        /// inherited from a parent element. It returns a parent's FingerprintControlViewModel if
        /// the control inherits one.
        /// </summary>
        [Import]
        public FingerprintControlViewModel? ViewModel
        {
            get => DataContext as FingerprintControlViewModel;
            set => DataContext = value;
        }

        // Using a DependencyProperty as the backing store for FingerPosition.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty FingerPositionProperty =
            DependencyProperty.Register("FingerPosition", typeof(FingerPosition), typeof(FingerprintControl),
                new PropertyMetadata(Unknown, FingerPositionChanged));

        /// <summary>
        /// Defaults to Unknown. Setting Unknown while the property already holds its default raises
        /// no change callback, so the view model keeps its own value.
        /// </summary>
        public FingerPosition FingerPosition
        {
            get => (FingerPosition)GetValue(FingerPositionProperty);
            set => SetValue(FingerPositionProperty, value);
        }

        /// <summary>
        /// WPF calls this only when the effective value actually changes. A value set while
        /// ViewModel is null is not copied later when a view model is assigned, because nothing
        /// re-reads the property at that point.
        /// </summary>
        private static void FingerPositionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is not FingerprintControl fingerprintControl)
            {
                return;
            }

            if (fingerprintControl.ViewModel != null)
            {
                // The cast cannot fail, because the property is registered with type
                // FingerPosition.
                fingerprintControl.ViewModel.FingerPosition = (FingerPosition)e.NewValue;
            }
        }

        // Using a DependencyProperty as the backing store for ShowDescription.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty ShowDescriptionProperty =
            DependencyProperty.Register("ShowDescription", typeof(bool), typeof(FingerprintControl),
                new PropertyMetadata(false, ShowDescriptionChanged));

        public bool ShowDescription
        {
            get => (bool)GetValue(ShowDescriptionProperty);
            set => SetValue(ShowDescriptionProperty, value);
        }

        /// <summary>
        /// Works like FingerPositionChanged. A change made before a view model exists stays only on
        /// the control.
        /// </summary>
        private static void ShowDescriptionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is not FingerprintControl fingerprintControl)
            {
                return;
            }

            if (fingerprintControl.ViewModel != null)
            {
                // The default false never reaches the view model through this callback unless the
                // value first changes to true and then back.
                fingerprintControl.ViewModel.ShowDescription = (bool)e.NewValue;
            }
        }

        // Using a DependencyProperty as the backing store for HasShadow.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty HasShadowProperty =
            DependencyProperty.Register("HasShadow", typeof(bool), typeof(FingerprintControl),
                new PropertyMetadata(false));

        /// <summary>
        /// Has no change callback, so the value lives only on the control and never reaches the
        /// view model.
        /// </summary>
        public bool HasShadow
        {
            get => (bool)GetValue(HasShadowProperty);
            set => SetValue(HasShadowProperty, value);
        }

        // Using a DependencyProperty as the backing store for HasTextShadow.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty HasTextShadowProperty =
            DependencyProperty.Register("HasTextShadow", typeof(bool), typeof(FingerprintControl),
                new PropertyMetadata(true));

        /// <summary>
        /// Defaults to true, unlike HasShadow. It is not forwarded to the view model either.
        /// </summary>
        public bool HasTextShadow
        {
            get => (bool)GetValue(HasTextShadowProperty);
            set => SetValue(HasTextShadowProperty, value);
        }

        // Using a DependencyProperty as the backing store for CornerRadius.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty CornerRadiusProperty =
            DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(FingerprintControl),
                new PropertyMetadata(new CornerRadius(5)));

        /// <summary>
        /// Defaults to a uniform radius of 5 on every corner.
        /// </summary>
        public CornerRadius CornerRadius
        {
            get => (CornerRadius)GetValue(CornerRadiusProperty);
            set => SetValue(CornerRadiusProperty, value);
        }


        /// <summary>
        /// Defaults to 2 on the left and top edges and 0 on the right and bottom. This mirrors the
        /// inner border's default, so the two borders together give a 2-unit edge on all four
        /// sides.
        /// </summary>
        public static readonly DependencyProperty OuterBorderThicknessProperty =
            DependencyProperty.Register("OuterBorderThickness", typeof(Thickness), typeof(FingerprintControl),
                new PropertyMetadata(new Thickness(2, 2, 0, 0)));

        public Thickness OuterBorderThickness
        {
            get => (Thickness)GetValue(OuterBorderThicknessProperty);
            set => SetValue(OuterBorderThicknessProperty, value);
        }


        /// <summary>
        /// The default brush is created once in the metadata. Every control that does not set this
        /// property shares that single brush instance.
        /// </summary>
        public static readonly DependencyProperty OuterBorderBackgroundProperty =
            DependencyProperty.Register("OuterBorderBackground", typeof(SolidColorBrush), typeof(FingerprintControl),
                new PropertyMetadata(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFFFF"))));

        public SolidColorBrush OuterBorderBackground
        {
            get => (SolidColorBrush)GetValue(OuterBorderBackgroundProperty);
            set => SetValue(OuterBorderBackgroundProperty, value);
        }


        /// <summary>
        /// Defaults to the system's control-light brush, so the resting outer border follows the
        /// system colour scheme.
        /// </summary>
        public static readonly DependencyProperty OuterBorderBorderBrushProperty =
            DependencyProperty.Register("OuterBorderBorderBrush", typeof(SolidColorBrush), typeof(FingerprintControl),
                new PropertyMetadata(SystemColors.ControlLightBrush));

        public SolidColorBrush OuterBorderBorderBrush
        {
            get => (SolidColorBrush)GetValue(OuterBorderBorderBrushProperty);
            set => SetValue(OuterBorderBorderBrushProperty, value);
        }


        /// <summary>
        /// Defaults to CornflowerBlue, taken from the shared Brushes palette.
        /// </summary>
        public static readonly DependencyProperty OuterBorderHoverBorderBrushProperty =
            DependencyProperty.Register("OuterBorderHoverBorderBrush", typeof(SolidColorBrush),
                typeof(FingerprintControl),
                new PropertyMetadata(Brushes.CornflowerBlue));

        public SolidColorBrush OuterBorderHoverBorderBrush
        {
            get => (SolidColorBrush)GetValue(OuterBorderHoverBorderBrushProperty);
            set => SetValue(OuterBorderHoverBorderBrushProperty, value);
        }


        /// <summary>
        /// Defaults to 2 on the right and bottom edges and 0 on the left and top, complementing
        /// OuterBorderThickness.
        /// </summary>
        public static readonly DependencyProperty InnerBorderThicknessProperty =
            DependencyProperty.Register("InnerBorderThickness", typeof(Thickness), typeof(FingerprintControl),
                new PropertyMetadata(new Thickness(0, 0, 2, 2)));

        public Thickness InnerBorderThickness
        {
            get => (Thickness)GetValue(InnerBorderThicknessProperty);
            set => SetValue(InnerBorderThicknessProperty, value);
        }


        /// <summary>
        /// Like the outer background, this default brush is a single instance shared by all
        /// controls that leave the property unset.
        /// </summary>
        public static readonly DependencyProperty InnerBorderBackgroundProperty =
            DependencyProperty.Register("InnerBorderBackground", typeof(SolidColorBrush), typeof(FingerprintControl),
                new PropertyMetadata(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFFFF"))));

        public SolidColorBrush InnerBorderBackground
        {
            get => (SolidColorBrush)GetValue(InnerBorderBackgroundProperty);
            set => SetValue(InnerBorderBackgroundProperty, value);
        }


        public static readonly DependencyProperty InnerBorderBorderBrushProperty =
            DependencyProperty.Register("InnerBorderBorderBrush", typeof(SolidColorBrush), typeof(FingerprintControl),
                new PropertyMetadata(Brushes.Black));

        public SolidColorBrush InnerBorderBorderBrush
        {
            get => (SolidColorBrush)GetValue(InnerBorderBorderBrushProperty);
            set => SetValue(InnerBorderBorderBrushProperty, value);
        }

        /// <summary>
        /// The default colour is parsed once when the class is initialised, and the resulting brush
        /// is shared across instances.
        /// </summary>
        public static readonly DependencyProperty InnerBorderHoverBorderBrushProperty =
            DependencyProperty.Register("InnerBorderHoverBorderBrush", typeof(SolidColorBrush),
                typeof(FingerprintControl),
                new PropertyMetadata(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF3162BA"))));

        public SolidColorBrush InnerBorderHoverBorderBrush
        {
            get => (SolidColorBrush)GetValue(InnerBorderHoverBorderBrushProperty);
            set => SetValue(InnerBorderHoverBorderBrushProperty, value);
        }


        /// <summary>
        /// Defaults to black, the same as TextColorInactive. Active and inactive text therefore
        /// look the same unless one of them is set.
        /// </summary>
        public static readonly DependencyProperty TextColorActiveProperty =
            DependencyProperty.Register("TextColorActive", typeof(SolidColorBrush), typeof(FingerprintControl),
                new PropertyMetadata(Brushes.Black));

        public SolidColorBrush TextColorActive
        {
            get => (SolidColorBrush)GetValue(TextColorActiveProperty);
            set => SetValue(TextColorActiveProperty, value);
        }


        public static readonly DependencyProperty TextColorInactiveProperty =
            DependencyProperty.Register("TextColorInactive", typeof(SolidColorBrush), typeof(FingerprintControl),
                new PropertyMetadata(Brushes.Black));

        public SolidColorBrush TextColorInactive
        {
            get => (SolidColorBrush)GetValue(TextColorInactiveProperty);
            set => SetValue(TextColorInactiveProperty, value);
        }


        /// <summary>
        /// Both the text margin and the padding below default to zero on every side.
        /// </summary>
        public static readonly DependencyProperty TextMarginProperty =
            DependencyProperty.Register("TextMargin", typeof(Thickness), typeof(FingerprintControl),
                new PropertyMetadata(new Thickness(0)));

        public Thickness TextMargin
        {
            get => (Thickness)GetValue(TextMarginProperty);
            set => SetValue(TextMarginProperty, value);
        }


        public static readonly DependencyProperty TextPaddingProperty =
            DependencyProperty.Register("TextPadding", typeof(Thickness), typeof(FingerprintControl),
                new PropertyMetadata(new Thickness(0)));

        public Thickness TextPadding
        {
            get => (Thickness)GetValue(TextPaddingProperty);
            set => SetValue(TextPaddingProperty, value);
        }

        /// <summary>
        /// Because ViewModel reads DataContext, this disposes whatever FingerprintControlViewModel
        /// the DataContext holds at call time. That includes one inherited from a parent element.
        /// Nothing happens when ViewModel is null.
        /// </summary>
        public void Dispose()
        {
            ViewModel?.Dispose();
        }
    }
}
