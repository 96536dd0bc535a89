/*
 * Stores the Key that a keypad press passes to KeypadClickedCommand in the Value dependency
 * property. The command is created on first access and reused after that. MaxLength, ButtonPadding
 * and ButtonMargin are stored as dependency properties, and nothing in this code reads them.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;

namespace CyvaTro.Lite.Views.Shared.Input
{
    public partial class KeypadControl
    {
        #region Dependency Properties

        /// <summary>
        /// There is no default value, so it starts as null. The property is not registered as
        /// two-way by default, so an outside binding needs Mode=TwoWay to receive presses. Pressing
        /// the same key twice stores an equal value, so no change is reported the second time.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(Key?), typeof(KeypadControl), new PropertyMetadata());
        public Key? Value
        {
            get => (Key?)GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        public static readonly DependencyProperty MaxLengthProperty = DependencyProperty.Register(
            "MaxLength", typeof(int), typeof(KeypadControl), new PropertyMetadata(0));
        public int MaxLength
        {
            get => (int)GetValue(MaxLengthProperty);
            set => SetValue(MaxLengthProperty, value);
        }

        public static readonly DependencyProperty ButtonPaddingProperty = DependencyProperty.Register(
            "ButtonPadding", typeof(Thickness), typeof(KeypadControl), new PropertyMetadata(new Thickness(0d)));
        public Thickness ButtonPadding
        {
            get => (Thickness)GetValue(ButtonPaddingProperty);
            set => SetValue(ButtonPaddingProperty, value);
        }

        public static readonly DependencyProperty ButtonMarginProperty = DependencyProperty.Register(
            "ButtonMargin", typeof(Thickness), typeof(KeypadControl), new PropertyMetadata(new Thickness(20d)));
        public Thickness ButtonMargin
        {
            get => (Thickness)GetValue(ButtonMarginProperty);
            set => SetValue(ButtonMarginProperty, value);
        }
        #endregion        
        
        private ICommand _keypadClickedCommand = null;
        /// <summary>
        /// The command's parameter is the pressed Key; it overwrites Value and never accumulates
        /// keys.
        /// </summary>
        public ICommand KeypadClickedCommand => _keypadClickedCommand ??= new RelayCommand<Key>((Key input) =>
        {
            Value = input;
        });

        public KeypadControl()
        {
            InitializeComponent();
        }
    }
}
