using System.Windows.Controls;

namespace CyvaTro.UI.Views.UserControls;
/// <summary>
/// Interaction logic for PlatenDirty.xaml
/// </summary>
public partial class PlatenDirty : UserControl
{
    /// <summary>
    /// Only loads its markup and adds no members of its own.
    /// </summary>
    public PlatenDirty()
    {
        InitializeComponent();
    }
}
