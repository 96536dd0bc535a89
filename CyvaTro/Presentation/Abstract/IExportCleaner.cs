using System.ComponentModel.Composition;

namespace CyvaTro.Presentation.Abstract
{
  /// <summary>
  /// IExportCleaner Service Interface.
  /// 
  /// This service is used to clean the export directory based on certain configured parameters for file storage.  
  /// This is a service that is called in the background by the presentation layer prior to login to ensure that the 
  /// database size is managed.   Note that the implementation should not delete files that are in the submission directory.
  /// </summary>
  [InheritedExport(typeof(IExportCleaner))]
  public interface IExportCleaner
  {
    /// <summary>
    /// Called in the background by the presentation layer to clean the export directory based on time and space
    /// </summary>
    void CleanAndRepair();
  }
}
