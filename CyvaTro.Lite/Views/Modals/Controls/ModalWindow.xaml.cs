using System.Windows;

namespace CyvaTro.Lite.Views.Modals.Controls;

/// <summary>
/// The modal dialog; its DataContext is the active modal view model, shown by its template.
/// </summary>
public partial class ModalWindow : Window
{
    public ModalWindow()
    {
        InitializeComponent();
    }
}
