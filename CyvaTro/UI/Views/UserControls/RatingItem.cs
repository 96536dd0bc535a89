/*
 * Holds one rating step: Value is its step number, and only IsActive raises change notifications,
 * through SetProperty.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace CyvaTro.UI.Views.UserControls;
/// <summary>
/// Class representing a rating item.
/// </summary>
public class RatingItem : ObservableObject
{
    private bool _isActive;
    public bool IsActive
    {
        get => _isActive;
        set => SetProperty(ref _isActive, value);
    }

    public int Value { get; set; }

    public RatingItem(int val)
    {
        Value = val;
    }
}
