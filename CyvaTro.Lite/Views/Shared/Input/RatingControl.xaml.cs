/*
 * Holds an integer Rating and a collection of RatingItem entries numbered 1 to MaxRating, each
 * flagged active when its number is at or below the rating. The constructor builds the first items
 * from MaxRating's default of 5. Changing MaxRating rebuilds the collection against the current
 * Rating. RatingClickedCommand sets Rating and re-flags every item, and RatingItem reports
 * IsActive changes through ObservableObject.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

namespace CyvaTro.Lite.Views.Shared.Input
{
    public partial class RatingControl
    {
        #region Dependency Properties

        public static readonly DependencyProperty MaxRatingProperty = DependencyProperty.Register(
            "MaxRating", typeof(int), typeof(RatingControl), new PropertyMetadata(5, OnMaxRatingChanged));
        public int MaxRating
        {
            get => (int)GetValue(MaxRatingProperty);
            set => SetValue(MaxRatingProperty, value);
        }

        /// <summary>
        /// Only the command and MaxRating changes refresh the item flags. Assigning Rating
        /// directly, or through a binding, leaves IsActive unchanged. Without a two-way default,
        /// outside bindings need Mode=TwoWay to see clicks.
        /// </summary>
        public static readonly DependencyProperty RatingProperty = DependencyProperty.Register(
            "Rating", typeof(int), typeof(RatingControl), new PropertyMetadata(0));
        public int Rating
        {
            get => (int)GetValue(RatingProperty);
            set => SetValue(RatingProperty, value);
        }

        public static readonly DependencyProperty RatingItemsProperty = DependencyProperty.Register(
            "RatingItems", typeof(ObservableCollection<RatingItem>), typeof(RatingControl), new PropertyMetadata());
        public ObservableCollection<RatingItem> RatingItems
        {
            get => (ObservableCollection<RatingItem>)GetValue(RatingItemsProperty);
            set => SetValue(RatingItemsProperty, value);
        }

        public static readonly DependencyProperty RatingPaddingProperty = DependencyProperty.Register(
            "RatingPadding", typeof(Thickness), typeof(RatingControl), new PropertyMetadata(new Thickness(5d)));        
        public Thickness RatingPadding
        {
            get => (Thickness)GetValue(RatingPaddingProperty);
            set => SetValue(RatingPaddingProperty, value);
        }
        #endregion

        #region Commands
        private ICommand _ratingClickedCommand = null;
        /// <summary>
        /// Example: with 5 items, clicking 3 sets Rating to 3, which marks items 1–3 active and
        /// items 4–5 inactive.
        /// </summary>
        public ICommand RatingClickedCommand => _ratingClickedCommand ??= new RelayCommand<int>((int val) =>
        {
            Rating = val;

            foreach (var item in RatingItems)
            {
                item.IsActive = item.Value <= Rating;
            }
        });
        #endregion

        public RatingControl()
        {
            InitializeComponent();
            // Until this line RatingItems is null, so OnMaxRatingChanged returns early. The loop
            // then creates every item inactive, because Rating starts at 0.
            RatingItems = new ObservableCollection<RatingItem>();
            for (var i = 0; i < MaxRating; i++)
            {
                RatingItems.Add(new(i+1));
            }
        }

        private static void OnMaxRatingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (RatingControl)d;
            if (control.RatingItems == null) return;
            // New item objects replace the old ones, so any reference to an earlier item stops
            // reflecting the control. Rating is not clamped: MaxRating 3 with Rating 4 makes all
            // three items active.
            control.RatingItems.Clear();
            for (var i = 0; i < control.MaxRating; i++)
            {
                control.RatingItems.Add(new(i + 1) { IsActive = i + 1 <= control.Rating });
            }
        }
    }

    public class RatingItem : ObservableObject
    {
        public RatingItem(int val)
        {
            Value = val;
        }

        private bool _isActive;
        public bool IsActive
        {
            get => _isActive;
            set => SetProperty(ref _isActive, value);
        }
        /// <summary>
        /// A plain property with no change notification, set once by the constructor.
        /// </summary>
        public int Value { get; set; }
    }
}
