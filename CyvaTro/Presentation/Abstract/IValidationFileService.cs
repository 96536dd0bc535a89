using System.Threading.Tasks;

namespace CyvaTro.Presentation.Abstract {
  /// <summary>
  /// Contract for synchronizing remote validation files with local validation files.
  /// </summary>
  public interface IValidationFileService {

    /// <summary>
    /// Syncs the local files (other than user.txt) with the remote server mirror files
    /// </summary>
    /// <param name="enrollmentType">Type of enrollment</param>
    /// <returns></returns>
    Task SyncFilesAsync(string enrollmentType);
  }
}
