using System.ComponentModel.Composition;
using System.Windows.Controls;

using CyvaTro.UI.ViewModel;

namespace CyvaTro.Station;

/// <summary>
/// The login page (page name "Login", the default <c>ILoginPage</c>): user name, password and language of the
/// <see cref="LoginViewModel"/>, with its Online, Offline, Active Directory and Exit commands.
/// </summary>
[Export(typeof(UserControl))]
[ExportMetadata("PageName", "Login")]
[PartCreationPolicy(CreationPolicy.NonShared)]
public partial class LoginPage : UserControl
{
    public LoginPage()
    {
        InitializeComponent();
    }

    [Import]
    public LoginViewModel ViewModel
    {
        get => DataContext as LoginViewModel;
        set => DataContext = value;
    }
}
