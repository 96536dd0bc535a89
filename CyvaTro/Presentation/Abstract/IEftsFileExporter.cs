using System.ComponentModel.Composition;
using System.Threading.Tasks;
using CyvaTro.Concrete;
using CyvaTro.Efts;
using CyvaTro.Models;

namespace CyvaTro.Presentation.Abstract {
  /// <summary>
  /// Export Service Interface.  This is an interface only and is imported by other modules to export
  /// efts files.    Implementations of this interface are exported by public implementations in 
  /// external modules to export the efts files to some destination.   This service only works
  /// on EFTS/EBTS files, each of which may have its own specific export implementation.
  /// </summary>
  [InheritedExport(typeof(IEftsFileExporter))]
  public abstract class IEftsFileExporter
  {
    /// <summary>
    /// Gets the name of the submittor (used for logging)
    /// </summary>
    public abstract string Name { get; }

    /// <summary>
    /// Checks to see if the efts file can be submitted (or used).
    /// </summary>
    /// <returns></returns>
    public abstract Task<bool> IsExporter(EftsFile efts);

    /// <summary>
    /// Task.  Export the Efs file to the given file path
    /// </summary>
    /// <param name="efts">Fully-formed EFTS file</param>
    /// <param name="savePath">Path to save file (if any)</param>
    /// <returns>Task to be completed</returns>
    public abstract Task ExportAsync(EftsFile efts, string savePath);

    /// <summary>
    /// If true, this is the kind of submittor that can be submittor "by default", i.e. CyvaTro App
    /// can continue if this implementation is available, even if the submitted fails
    /// </summary>
    public virtual bool IsDefault { get { return false; } }


    /// <summary>
    /// Determine if this service can export efts files offline.   
    /// </summary>
    public virtual bool CanExportOffline(string tot, string ori, string dai) => false;
  }
}
