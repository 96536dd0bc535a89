/*
 * Shows a page navigator for a list split into pages of ItemsPerPage items. CurrentPage,
 * TotalItems and ItemsPerPage are dependency properties, and the other page properties are
 * computed from them on each read. A change to any of the three raises PropertyChanged for the
 * computed properties so that bindings reread them. Up to five page numbers around the current
 * page carry visibility flags, as do first, previous, next and last. Clicking a page only raises
 * GoToPage with its number; setting CurrentPage is left to the subscriber.
 */
using CommunityToolkit.Mvvm.Input;
using CyvaTro.UI.EventArgs;
using CyvaTro.UI.Properties;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace CyvaTro.UI.Views.UserControls;

public partial class Pager : UserControl, INotifyPropertyChanged
{
    public Pager()
    {
        InitializeComponent();
    }

    #region Public Methods
    public new event PropertyChangedEventHandler PropertyChanged;

    internal virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
    #endregion Public Methods

    #region Public Properties

    /// <summary>
    /// Description is empty while no page is current; CurrentPage defaults to 0. On the last page
    /// LastItem can pass TotalItems: 45 items at 20 per page on page 3 gives LastItem 60. That
    /// branch therefore formats FirstItem and TotalItems only.
    /// </summary>
    public string Description
    {
        get
        {
            if (CurrentPage <= 0)
            {
                return string.Empty;
            }
            else if (CurrentPage == TotalPages)
            {
                return string.Format(CyvaTro.UI.Properties.Resources.PagerItemsText, FirstItem, TotalItems);
            }
            else
            {
                return string.Format(CyvaTro.UI.Properties.Resources.PagerItemsTextTotal, FirstItem, LastItem, TotalItems);
            }
        }
    }

    public int FirstPage { get { return 1; } }

    public int PreviousPage { get { return CurrentPage - 1; } }

    public int NextPage { get { return CurrentPage + 1; } }

    /// <summary>
    /// The neighbour numbers are plain offsets and can be zero, negative or beyond TotalPages. The
    /// visibility flags below decide which of them are shown.
    /// </summary>
    public int CurrentPageMinus2 { get { return CurrentPage - 2; } }

    public int CurrentPageMinus1 { get { return CurrentPage - 1; } }

    public int CurrentPagePlus1 { get { return CurrentPage + 1; } }

    public int CurrentPagePlus2 { get { return CurrentPage + 2; } }

    public bool IsNextPageVisible { get { return CurrentPage < TotalPages; } }

    public bool IsPreviousPageVisible { get { return (CurrentPage > 1); } }

    /// <summary>
    /// First and last are shown only when the window from StartPage to StopPage does not already
    /// reach them.
    /// </summary>
    public bool IsFirstPageVisible { get { return StartPage != 1; } }

    public bool IsLastPageVisible { get { return StopPage != TotalPages; } }

    public bool IsCurrentPageMinus2Visible { get { return CurrentPageMinus2 > 0; } }
    public bool IsCurrentPageMinus1Visible { get { return CurrentPageMinus1 > 0; } }

    public bool IsCurrentPageVisible { get { return CurrentPage > 0; } }

    public bool IsCurrentPagePlus1Visible { get { return CurrentPagePlus1 <= TotalPages; } }
    public bool IsCurrentPagePlus2Visible { get { return CurrentPagePlus2 <= TotalPages; } }

    public static readonly DependencyProperty CurrentPageProperty = DependencyProperty.Register
    (
        "CurrentPage",
        typeof(int),
        typeof(Pager),
        new PropertyMetadata(0, PropertyChangeCallback)
    );
    public int CurrentPage
    {
        get => (int)GetValue(CurrentPageProperty);
        set => SetValue(CurrentPageProperty, value);
    }

    /// <summary>
    /// All three dependency properties share this callback. The computed properties hold no state,
    /// so announcing them is enough to refresh the display.
    /// </summary>
    private static void PropertyChangeCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is not Pager c) { return; }
        c.RefreshUI();
    }

    public static readonly DependencyProperty TotalItemsProperty = DependencyProperty.Register
    (
        "TotalItems",
        typeof(int),
        typeof(Pager),
        new PropertyMetadata(0, PropertyChangeCallback)
    );

    public int TotalItems
    {
        get => (int)GetValue(TotalItemsProperty);
        set => SetValue(TotalItemsProperty, value);
    }

    public static readonly DependencyProperty ItemsPerPageProperty = DependencyProperty.Register
    (
        "ItemsPerPage",
        typeof(int),
        typeof(Pager),
        new PropertyMetadata(20, PropertyChangeCallback)
    );

    public int ItemsPerPage
    {
        get => (int)GetValue(ItemsPerPageProperty);
        set => SetValue(ItemsPerPageProperty, value);
    }

    /// <summary>
    /// Ceiling division: 45 items at 20 per page gives (44 / 20) + 1 = 3 pages. No items gives 0
    /// pages.
    /// </summary>
    public int TotalPages
    {
        get
        {
            if (TotalItems <= 0) { return 0; }
            return ((TotalItems - 1) / ItemsPerPage) + 1;
        }
    }

    /// <summary>
    /// Page 3 at 20 per page covers items 41 to 60.
    /// </summary>
    public int FirstItem => (ItemsPerPage * (CurrentPage - 1)) + 1;
    public int LastItem => ItemsPerPage * CurrentPage;

    /// <summary>
    /// The window starts two pages before the current one but is pulled back to span five pages
    /// near the end. With 8 pages and current page 7, StopPage is 8 and the start moves from 5 to
    /// 4, which gives pages 4 to 8.
    /// </summary>
    public int StartPage
    {
        get
        {
            int startPage = Math.Max(1, (CurrentPage - 2));
            if (StopPage - 4 < startPage) { startPage = Math.Max(1, StopPage - 4); }
            return startPage;
        }
    }

    /// <summary>
    /// Ends four pages after the unclamped start, capped at TotalPages. Current page 1 of 10 gives
    /// a stop of 5.
    /// </summary>
    public int StopPage => Math.Min(TotalPages, (Math.Max(1, CurrentPage - 2)) + 4);

    public event EventHandler<PageNumberEventArgs> GoToPage;

    public virtual void OnGoToPage(PageNumberEventArgs e)
    {
        GoToPage?.Invoke(this, e);
    }

    /// <summary>
    /// Each read creates a new command, and its argument becomes the page number sent through
    /// GoToPage.
    /// </summary>
    public RelayCommand<int> PageClicked => new(pageNumber => OnGoToPage(new PageNumberEventArgs(pageNumber)));
    #endregion Public Properties

    #region Private Methods
    private void RefreshUI()
    {
        OnPropertyChanged(nameof(FirstPage));
        OnPropertyChanged(nameof(PreviousPage));
        OnPropertyChanged(nameof(CurrentPageMinus2));
        OnPropertyChanged(nameof(CurrentPageMinus1));
        OnPropertyChanged(nameof(CurrentPage));
        OnPropertyChanged(nameof(Description));
        OnPropertyChanged(nameof(CurrentPagePlus1));
        OnPropertyChanged(nameof(CurrentPagePlus2));
        OnPropertyChanged(nameof(NextPage));
        OnPropertyChanged(nameof(TotalPages));
        OnPropertyChanged(nameof(IsFirstPageVisible));
        OnPropertyChanged(nameof(IsPreviousPageVisible));
        OnPropertyChanged(nameof(IsCurrentPageMinus2Visible));
        OnPropertyChanged(nameof(IsCurrentPageMinus1Visible));
        OnPropertyChanged(nameof(IsCurrentPagePlus1Visible));
        OnPropertyChanged(nameof(IsCurrentPagePlus2Visible));
        OnPropertyChanged(nameof(IsCurrentPageVisible));
        OnPropertyChanged(nameof(IsNextPageVisible));
        OnPropertyChanged(nameof(IsLastPageVisible));
    }
    #endregion Private Methods
}
