/*
 * Hands logoff to PageActivation, which awaits the current user's LogoffAsync and then shows the
 * login page.
 */
using System.ComponentModel.Composition;
using System.Windows.Input;

namespace CyvaTro.Station.Commands;

/// <summary>Logs the user off and shows the login page.</summary>
[Export("Logoff", typeof(ICommand))]
internal class Logoff : ICommand
{
    private readonly PageActivation _pageActivation;

    [ImportingConstructor]
    public Logoff(PageActivation pageActivation)
    {
        _pageActivation = pageActivation;
    }

    public bool CanExecute(object parameter) => true;

    /// <summary>
    /// PageActivation.Logoff is async void, so this returns before the logoff completes.
    /// </summary>
    public void Execute(object parameter) => _pageActivation.Logoff();

    public event EventHandler CanExecuteChanged
    {
        add => CommandManager.RequerySuggested += value;
        remove => CommandManager.RequerySuggested -= value;
    }
}
