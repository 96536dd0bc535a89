/*
 * Ends the station program through PageActivation when the login page's Exit is chosen.
 */
using System.ComponentModel.Composition;
using System.Windows.Input;

namespace CyvaTro.Station.Commands;

/// <summary>Closes the station (the login page's Exit).</summary>
[Export("Shutdown", typeof(ICommand))]
internal class Shutdown : ICommand
{
    private readonly PageActivation _pageActivation;

    [ImportingConstructor]
    public Shutdown(PageActivation pageActivation)
    {
        _pageActivation = pageActivation;
    }

    public bool CanExecute(object parameter) => true;

    /// <summary>
    /// Application.Current.Shutdown ends the WPF application; unlike Restart, it starts no new
    /// process first.
    /// </summary>
    public void Execute(object parameter) => _pageActivation.ShutDown();

    public event EventHandler CanExecuteChanged
    {
        add => CommandManager.RequerySuggested += value;
        remove => CommandManager.RequerySuggested -= value;
    }
}
