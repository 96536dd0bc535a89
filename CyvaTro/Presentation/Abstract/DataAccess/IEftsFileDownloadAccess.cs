using System;
using System.ComponentModel.Composition;
using System.Threading.Tasks;

namespace CyvaTro.Presentation.Abstract.DataAccess
{
  /// <summary>
  /// Interface for downloading EFTS files
  /// </summary>
  [InheritedExport]
  public interface IEftsFileDownloadDataAccess
  {
    /// <summary>
    /// Gets whether this instance is channeling
    /// </summary>
    bool ChannelingUser { get; }

    /// <summary>
    /// Gets the image data for the given tcn
    /// </summary>
    /// <param name="tcn">Transaction Control Number</param>
    /// <returns></returns>
    Task<byte[]> Download(string tcn);

    /// <summary>
    /// Gets the image data for the given enrollment ID
    /// </summary>
    /// <param name="enrollmentId">Enrollment ID</param>
    /// <returns></returns>
    Task<byte[]> Download(Guid enrollmentId);
  }
}
