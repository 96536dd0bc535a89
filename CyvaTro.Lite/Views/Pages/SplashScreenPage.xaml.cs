/*
 * Plain UserControl rather than BasePage, so it gets no inherited MEF export.
 */
using System.Windows.Controls;

namespace CyvaTro.Lite.Views.Pages;
public partial class SplashScreenPage : UserControl
{
    public SplashScreenPage()
    {
        InitializeComponent();
    }
}
