/*
 * MEF exports every implementing type as an asynchronous step exposing a single ExecuteAsync task.
 */
using System.ComponentModel.Composition;
using System.Threading.Tasks;

namespace CyvaTro.Abstract
{
    [InheritedExport]
    public interface ISearchLocalPreInitializer
    {
        Task ExecuteAsync();
    }
}
