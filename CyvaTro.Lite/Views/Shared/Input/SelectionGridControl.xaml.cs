/*
 * Stores the string passed to ItemClickedCommand in SelectedValue, and also exposes layout
 * dependency properties. These are a column count (default 3), item margin and padding (default 10
 * on each side) and item text width (default 80). The command is created on first access and
 * reused. Nothing in this code reads the layout values or supplies the items.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;

namespace CyvaTro.Lite.Views.Shared.Input
{
    public partial class SelectionGridControl
    {
        #region Dependency Properties
        /// <summary>
        /// No validation is applied, so zero or negative counts are accepted here.
        /// </summary>
        public static readonly DependencyProperty ColumnsProperty = DependencyProperty.Register(
            "Columns", typeof(int), typeof(SelectionGridControl), new PropertyMetadata(3));

        public int Columns
        {
            get => (int)GetValue(ColumnsProperty);
            set => SetValue(ColumnsProperty, value);
        }

        /// <summary>
        /// It starts as null. The property is registered without a two-way default, so an outside
        /// binding needs Mode=TwoWay to receive the clicked value.
        /// </summary>
        public static readonly DependencyProperty SelectedValueProperty = DependencyProperty.Register(
            "SelectedValue", typeof(string), typeof(SelectionGridControl), new PropertyMetadata());

        public string SelectedValue
        {
            get => (string)GetValue(SelectedValueProperty);
            set => SetValue(SelectedValueProperty, value);
        }

        public static readonly DependencyProperty ItemMarginProperty = DependencyProperty.Register(
            "ItemMargin", typeof(Thickness), typeof(SelectionGridControl), new PropertyMetadata(new Thickness(10d)));
        public Thickness ItemMargin
        {
            get => (Thickness)GetValue(ItemMarginProperty);
            set => SetValue(ItemMarginProperty, value);
        }

        public static readonly DependencyProperty ItemPaddingProperty = DependencyProperty.Register(
            "ItemPadding", typeof(Thickness), typeof(SelectionGridControl), new PropertyMetadata(new Thickness(10d)));
        public Thickness ItemPadding
        {
            get => (Thickness)GetValue(ItemPaddingProperty);
            set => SetValue(ItemPaddingProperty, value);
        }

        public static readonly DependencyProperty ItemTextWidthProperty = DependencyProperty.Register(
            "ItemTextWidth", typeof(double), typeof(SelectionGridControl), new PropertyMetadata(80d));
        public double ItemTextWidth
        {
            get => (double)GetValue(ItemTextWidthProperty);
            set => SetValue(ItemTextWidthProperty, value);
        }
        #endregion

        #region Commands

        private ICommand _itemClickedCommand = null;
        /// <summary>
        /// Clicking the already selected item stores an equal string, so no change is reported.
        /// </summary>
        public ICommand ItemClickedCommand => _itemClickedCommand ??= new RelayCommand<string>((string input) =>
        {
            SelectedValue = input;
        });
        #endregion

        public SelectionGridControl()
        {
            InitializeComponent();
        }
    }
}
