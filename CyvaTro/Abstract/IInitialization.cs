/*
 * MEF exports every implementing type as an asynchronous initialization step: CanExecute is
 * checked, ExecuteAsync runs, and OperationSuccessful holds the outcome.
 */
using System.ComponentModel.Composition;
using System.Threading.Tasks;

namespace CyvaTro.Abstract;

[InheritedExport]
public interface IInitialization
{
    bool CanExecute { get; }

    bool OperationSuccessful { get; set; }

    Task ExecuteAsync();
}
