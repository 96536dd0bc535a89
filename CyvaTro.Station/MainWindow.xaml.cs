using System.Windows;

namespace CyvaTro.Station;

/// <summary>
/// The station window: the commands menu, the enrollment's navigation items, the page and its options panel,
/// all from the <see cref="PageActivation"/> page host.
/// </summary>
public partial class MainWindow : Window
{
    public MainWindow(PageActivation pageActivation)
    {
        DataContext = pageActivation;
        InitializeComponent();
    }
}
