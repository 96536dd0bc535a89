/*
 * Shows a row of rating steps, with one RatingItem per value from 1 to MaxRating. Each step is
 * marked active when its value is at most Rating. The constructor builds the first collection, and
 * changing MaxRating rebuilds it. Changing Rating, or executing RatingClickedCommand with a step
 * number, marks the items again.
 */
using CommunityToolkit.Mvvm.Input;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace CyvaTro.UI.Views.UserControls;
/// <summary>
/// Interaction logic for RatingControl.xaml
/// </summary>
public partial class RatingControl : UserControl
{
    /// <summary>
    /// Created on the first read of RatingClickedCommand and reused afterwards.
    /// </summary>
    private ICommand _ratingClickedCommand;
    #region XAML Link Properties
    public static readonly DependencyProperty MaxRatingProperty = DependencyProperty.Register(
                                        "MaxRating",
                                        typeof(int),
                                        typeof(RatingControl), new PropertyMetadata(5, OnMaxRatingChanged));

    public static readonly DependencyProperty RatingProperty = DependencyProperty.Register(
                                        "Rating",
                                        typeof(int),
                                        typeof(RatingControl), new PropertyMetadata(0, OnRatingChanged));

    public static readonly DependencyProperty RatingItemsProperty = DependencyProperty.Register(
                                        "RatingItems",
                                        typeof(ObservableCollection<RatingItem>),
                                        typeof(RatingControl));

    public static readonly DependencyProperty RatingPaddingProperty = DependencyProperty.Register(
                                        "RatingPadding",
                                        typeof(Thickness),
                                        typeof(RatingControl), new PropertyMetadata(new Thickness(5)));
    #endregion XAML Link Properties

    #region Public Properties
    public int MaxRating
    {
        get => (int)GetValue(MaxRatingProperty);
        set => SetValue(MaxRatingProperty, value);
    }

    public int Rating
    {
        get => (int)GetValue(RatingProperty);
        set => SetValue(RatingProperty, value);
    }

    public ObservableCollection<RatingItem> RatingItems
    {
        get => (ObservableCollection<RatingItem>)GetValue(RatingItemsProperty);
        set => SetValue(RatingItemsProperty, value);
    }

    public Thickness RatingPadding
    {
        get => (Thickness)GetValue(RatingPaddingProperty);
        set => SetValue(RatingPaddingProperty, value);
    }

    public ICommand RatingClickedCommand
    {
        get
        {
            return _ratingClickedCommand ??= new RelayCommand<int>(val =>
            {
                Rating = val;

                // Setting Rating to its current value fires no change callback, so this loop still
                // marks the items again in that case.
                foreach (var item in RatingItems)
                {
                    item.IsActive = item.Value <= Rating;
                }
            });
        }
    }
    #endregion Public Properties

    public RatingControl()
    {
        InitializeComponent();

        // The collection has to exist before the loop below. The MaxRating callback does nothing
        // while RatingItems is null.
        RatingItems = [];

        for (int i = 0; i < MaxRating; i++)
        {
            RatingItems.Add(new RatingItem(i + 1));
        }
        UpdateRatingItems();
    }

    /// <summary>
    /// Clears the same collection rather than replacing it, then adds items 1 to the new MaxRating
    /// and marks them. A MaxRating of 0 or less leaves the collection empty.
    /// </summary>
    private static void OnMaxRatingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var control = (RatingControl)d;
        if (control.RatingItems == null) return;
        control.RatingItems.Clear();
        for (int i = 0; i < control.MaxRating; i++)
        {
            control.RatingItems.Add(new RatingItem(i + 1));
        }
        control.UpdateRatingItems();
    }

    private static void OnRatingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        ((RatingControl)d).UpdateRatingItems();
    }

    /// <summary>
    /// With Rating 3 and five items, items 1 to 3 become active and items 4 and 5 inactive. Rating
    /// 0 leaves all of them inactive.
    /// </summary>
    private void UpdateRatingItems()
    {
        if (RatingItems == null) return;
        foreach (var item in RatingItems)
        {
            item.IsActive = item.Value <= Rating;
        }
    }
}
