using System.ComponentModel.Composition;
using System.Windows.Controls;
using System.Windows.Input;

using CommunityToolkit.Mvvm.Messaging;

using CyvaTro.Abstract;
using CyvaTro.Enums;
using CyvaTro.UI.Messages;
using CyvaTro.UI.ViewModel;

namespace CyvaTro.Station.Commands;

/// <summary>
/// Logs in on the backend with the login page's user name and password (the page hands its password box, whose
/// DataContext is the <see cref="LoginViewModel"/>); a refusal goes back to the page as a <see cref="LoginMessage"/>.
/// </summary>
[Export("Online", typeof(ICommand))]
internal class Online : ICommand
{
    private readonly ICurrentUser _currentUser;
    private readonly PageActivation _pageActivation;

    [ImportingConstructor]
    public Online(ICurrentUser currentUser, PageActivation pageActivation)
    {
        _currentUser = currentUser;
        _pageActivation = pageActivation;
    }

    public bool CanExecute(object parameter) => true;

    public async void Execute(object parameter)
    {
        if (parameter is not PasswordBox { DataContext: LoginViewModel login } passwordBox)
        {
            return;
        }

        _currentUser.ClearBearerToken();
        _currentUser.UserName = login.UserName;
        _currentUser.Password = passwordBox.SecurePassword;

        try
        {
            await _currentUser.UpdateTokenAsync();
        }
        catch (Exception exception)
        {
            WeakReferenceMessenger.Default.Send(new LoginMessage { UserName = login.UserName, ErrorMessage = exception.Message });
            return;
        }

        _currentUser.UserRole = UserRole.User;
        _pageActivation.ShowHome();
    }

    public event EventHandler CanExecuteChanged
    {
        add => CommandManager.RequerySuggested += value;
        remove => CommandManager.RequerySuggested -= value;
    }
}
