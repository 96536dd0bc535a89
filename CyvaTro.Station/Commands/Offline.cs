/*
 * Switches the current user to offline work under the login page's user name and opens home, with
 * no backend token request.
 */
using System.ComponentModel.Composition;
using System.Windows.Input;

using CyvaTro.Abstract;
using CyvaTro.UI.ViewModel;

namespace CyvaTro.Station.Commands;

/// <summary>Works offline under the login page's user name (the page hands its <see cref="LoginViewModel"/>).</summary>
[Export("Offline", typeof(ICommand))]
internal class Offline : ICommand
{
    private readonly ICurrentUser _currentUser;
    private readonly PageActivation _pageActivation;

    [ImportingConstructor]
    public Offline(ICurrentUser currentUser, PageActivation pageActivation)
    {
        _currentUser = currentUser;
        _pageActivation = pageActivation;
    }

    public bool CanExecute(object parameter) => true;

    public void Execute(object parameter)
    {
        // Any other parameter does nothing, including the null that NamedCommand passes from the
        // commands menu.
        if (parameter is not LoginViewModel login)
        {
            return;
        }

        // The user name comes unchecked from the view model, so an empty name is handed on as it
        // is.
        _currentUser.Offline(login.UserName);
        _pageActivation.ShowHome();
    }

    public event EventHandler CanExecuteChanged
    {
        add => CommandManager.RequerySuggested += value;
        remove => CommandManager.RequerySuggested -= value;
    }
}
