/*
 * An items control that places each of its items in a template part named "grid", one equal-height
 * row per item in item order, and rebuilds those rows whenever the Items collection changes.
 */
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;

namespace CyvaTro.Lite.Views.Shared.Content;

/// <summary>
///     Interaction logic for TextImageHorizontalControl.xaml.
/// </summary>
public partial class TextImageHorizontalControl : ItemsControl
{
    public static readonly DependencyProperty ImagePathProperty =
        DependencyProperty.Register(nameof(ImagePath), typeof(string),
            typeof(TextImageHorizontalControl), new PropertyMetadata(null));

    public TextImageHorizontalControl()
    {
        InitializeComponent();

        ((INotifyCollectionChanged)Items).CollectionChanged += TextImageHorizontalControl_CollectionChanged;
    }

    private void TextImageHorizontalControl_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        // The template is applied first so that GetTemplateChild can find the "grid" part even
        // before the control has been laid out.
        ApplyTemplate();

        var items = Items;
        if (items is null)
            return;

        // If there are no items, or the template has no Grid named "grid", the existing rows are
        // left unchanged.
        if (GetTemplateChild("grid") is Grid grid && items.Count > 0)
        {
            grid.RowDefinitions.Clear();

            for (var i = 0; i < items.Count; i++)
            {
                // An element can have only one logical parent, so the item is detached from this
                // control before the grid's Children can take it.
                RemoveLogicalChild(items[i]);

                // Each row is one star, so 3 items split the height into thirds.
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
                // Items are cast to UIElement here, so every item must be a UIElement.
                Grid.SetRow((UIElement)items[i], i);
                // Items already in the grid from an earlier change only get their row updated;
                // adding them again would fail.
                if (!grid.Children.Contains((UIElement)items[i]))
                    grid.Children.Add((UIElement)items[i]);
            }
        }
    }

    /// <summary>
    /// Holds a path string that the template can bind to; it stays null until set.
    /// </summary>
    public string ImagePath
    {
        get => (string)GetValue(ImagePathProperty);
        set => SetValue(ImagePathProperty, value);
    }
}
