using System.Threading.Tasks;
using System.Windows.Input;

namespace CyvaTro.Abstract;

/// <summary>
/// An async implementation of the ICommand interface
/// </summary>
public interface IAsyncCommand : ICommand
{
    /// <summary>
    /// A parameterless overload alongside ICommand's object-parameter members.
    /// </summary>
    Task ExecuteAsync();

    bool CanExecute();
}
