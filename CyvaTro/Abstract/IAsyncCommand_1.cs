using System.Threading.Tasks;
using System.Windows.Input;

namespace CyvaTro.Abstract;

/// <summary>
/// An async implementation of the ICommand interface, providing the type of the parameter.
/// </summary>
/// <typeparam name="T">Type of the command paramater</typeparam>
public interface IAsyncCommand<T> : ICommand
{
    /// <summary>
    /// Typed overloads; ICommand's object-based members still have to be implemented.
    /// </summary>
    Task ExecuteAsync(T parameter);

    bool CanExecute(T parameter);
}
