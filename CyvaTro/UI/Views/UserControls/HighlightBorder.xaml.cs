using System.Windows.Controls;

namespace CyvaTro.UI.Views.UserControls;
/// <summary>
/// Interaction logic for HighlightBorder.xaml
/// </summary>
public partial class HighlightBorder : UserControl
{
    /// <summary>
    /// Only loads its markup and adds no members of its own.
    /// </summary>
    public HighlightBorder()
    {
        InitializeComponent();
    }
}
