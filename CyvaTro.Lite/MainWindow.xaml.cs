using System.Windows;
using System.Windows.Input;
using CyvaTro.Lite.ViewModel;

namespace CyvaTro.Lite;

/// <summary>
/// The shell window; its view model shows the active page and receives the keys.
/// </summary>
public partial class MainWindow : Window
{
    public MainWindowViewModel ViewModel { get; }

    public MainWindow()
    {
        ViewModel = new MainWindowViewModel();
        ViewModel.ImportMEF();
        DataContext = ViewModel;

        InitializeComponent();
    }

    private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
    {
        ViewModel.KeyPressedCommand.Execute(e);
    }

    private void Window_PreviewKeyUp(object sender, KeyEventArgs e)
    {
        ViewModel.KeyUpCommand.Execute(e);
    }
}
