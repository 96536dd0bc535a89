/*
 * Builds a borderless window centered on screen. It applies the application's DialogWindow style
 * when that style exists and keeps its height 40 below the maximized primary screen.
 */
using System.Windows;

namespace CyvaTro.UI.Views.UserControls;

public class DialogWindow : Window
{
    public DialogWindow()
    {
        WindowStartupLocation = WindowStartupLocation.CenterScreen;
        WindowStyle = WindowStyle.None;
        var Style = (Style)Application.Current.TryFindResource("DialogWindow");
        if (Style is not null) { this.Style = Style; }
        MaxHeight = SystemParameters.MaximizedPrimaryScreenHeight - 40;
    }
}
