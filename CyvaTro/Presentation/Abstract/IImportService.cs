using System.Threading.Tasks;

namespace CyvaTro.Presentation.Abstract {
  /// <summary>
  /// Interface implemented by library base import import services.
  /// </summary>
  public interface IImportService {
    /// <summary>
    /// Task.  Imports the given file
    /// </summary>
    /// <param name="filePaths">File Paths</param>
    /// <returns></returns>
    Task ExecuteAsync(string[] filePaths);
  }
}
