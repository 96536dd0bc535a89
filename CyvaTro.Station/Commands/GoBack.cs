using System.ComponentModel.Composition;
using System.Windows.Input;

namespace CyvaTro.Station.Commands;

/// <summary>Goes back to the page shown before this one (home when there is none).</summary>
[Export("Go Back", typeof(ICommand))]
internal class GoBack : ICommand
{
    private readonly PageActivation _pageActivation;

    [ImportingConstructor]
    public GoBack(PageActivation pageActivation)
    {
        _pageActivation = pageActivation;
    }

    public bool CanExecute(object parameter) => true;

    public void Execute(object parameter) => _pageActivation.GoBack();

    public event EventHandler CanExecuteChanged
    {
        add => CommandManager.RequerySuggested += value;
        remove => CommandManager.RequerySuggested -= value;
    }
}
