/*
 * Code-behind for a success message window. Its view model carries the heading and message and
 * keeps the window as its CloseDialog target. The view model calls ButtonPressed, which sets
 * DialogResult and closes the window on its dispatcher. Dispose passes through to the view model's
 * Cleanup. The dependency properties let XAML or callers adjust the image, shadow and border
 * styling, and each one has a default.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using CyvaTro.Abstract;
using CyvaTro.UI.ViewModel;


namespace CyvaTro.UI.Views.Dialogs
{
    /// <summary>
    /// Interaction logic for SuccessDialog.xaml
    /// </summary>
    public partial class SuccessDialog : IDialogResult
    {         
        /// <summary>
        /// Defaults to true, so the image shows unless a caller turns it off.
        /// </summary>
        public static readonly DependencyProperty ShowImageProperty =
           DependencyProperty.Register(nameof(ShowImage), typeof(bool), typeof(SuccessDialog),
             new PropertyMetadata(true));

        public static readonly DependencyProperty HasShadowProperty =
        DependencyProperty.Register(nameof(HasShadow), typeof(bool), typeof(SuccessDialog),
                         new PropertyMetadata(false));

        /// <summary>
        /// Padding and margin both default to 5 on every side.
        /// </summary>
        public static readonly DependencyProperty BorderPaddingProperty =
              DependencyProperty.Register(nameof(BorderPadding), typeof(Thickness), typeof(SuccessDialog),
                               new PropertyMetadata(new Thickness(5)));

        public static readonly DependencyProperty BorderMarginProperty =
             DependencyProperty.Register(nameof(BorderMargin), typeof(Thickness), typeof(SuccessDialog),
                              new PropertyMetadata(new Thickness(5)));

        /// <summary>
        /// Registered with AntiqueWhite as the default fill.
        /// </summary>
        public static readonly DependencyProperty BorderBackgroundProperty =
            DependencyProperty.Register(nameof(BorderBackground), typeof(SolidColorBrush), typeof(SuccessDialog),
                             new PropertyMetadata(Brushes.AntiqueWhite));

        /// <summary>
        /// Defaults to 9 on every side.
        /// </summary>
        public static readonly DependencyProperty BorderCornerRadiusProperty =
          DependencyProperty.Register(nameof(BorderCornerRadius), typeof(Thickness), typeof(SuccessDialog),
                           new PropertyMetadata(new Thickness(9)));

        /// <summary>
        /// With this constructor DataContext stays unset and ViewModel returns null until a caller
        /// assigns one, which Dispose needs.
        /// </summary>
        public SuccessDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Handing the window over as CloseDialog lets the view model end the dialog through
        /// ButtonPressed without knowing the window type.
        /// </summary>
        public SuccessDialog(string heading, string message)
        {
            InitializeComponent();
            ViewModel = new SuccessDialogViewModel
            {
                Heading = heading,
                Message = message,
                CloseDialog = this
            };

        }

        /// <summary>
        /// Returns null whenever DataContext holds something other than a SuccessDialogViewModel.
        /// </summary>
        public SuccessDialogViewModel ViewModel
        {
            get
            {
                return DataContext as SuccessDialogViewModel;
            }
            set
            {
                DataContext = value;
            }
        }

        public void ButtonPressed(bool dialogResult)
        {
           // InvokeAsync queues the work on the window's UI thread, so callers on other threads
           // are fine, and the method returns before the window has closed. Setting DialogResult
           // requires the window to have been opened with ShowDialog.
           base.Dispatcher.InvokeAsync(() => 
                {
                                DialogResult = dialogResult;
                                Close();
                });
        }

        /// <summary>
        /// Only hands cleanup to the view model and does not close the window; ViewModel must be
        /// set first.
        /// </summary>
        public void Dispose()
        {
            ViewModel.Cleanup();
        }

        public bool ShowImage
        {
            get { return (bool)GetValue(ShowImageProperty); }
            set { SetValue(ShowImageProperty, value); }
        }

        public bool HasShadow
        {
            get { return (bool)GetValue(HasShadowProperty); }
            set { SetValue(HasShadowProperty, value); }
        }

        public Thickness BorderPadding
        {
            get
            {
                return (Thickness)GetValue(BorderPaddingProperty);
            }
            set
            {

                SetValue(BorderPaddingProperty, value);
            }
        }

        public Thickness BorderMargin
        {
            get
            {
                return (Thickness)GetValue(BorderMarginProperty);
            }
            set
            {

                SetValue(BorderMarginProperty, value);
            }
        }

        public SolidColorBrush BorderBackground
        {
            get
            {
                return (SolidColorBrush)GetValue(BorderBackgroundProperty);
            }
            set
            {
                SetValue(BorderBackgroundProperty, value);
            }
        }

        public Thickness BorderCornerRadius
        {
            get
            {
                return (Thickness)GetValue(BorderCornerRadiusProperty);
            }
            set
            {
                SetValue(BorderCornerRadiusProperty, value);
            }
        }
    }
}
