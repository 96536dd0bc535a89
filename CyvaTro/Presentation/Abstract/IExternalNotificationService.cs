using System.Threading.Tasks;
using CyvaTro.Efts;

namespace CyvaTro.Presentation.Abstract {
  /// <summary>
  /// Submittor Service Interface.  This interface is an interface only and is imported by other modules to export
  /// efts files.    Implementations of this interface are exported by submittor implementations in external
  /// modules to export the efts files to some destination.   This service only works on EFTS/EBTS files, each of which
  /// may have its own specific export implementation.
  /// </summary>
  public interface IExternalNotificationService {

    /// <summary>
    /// Gate for the two Send methods below: they take no EFTS file, so call them only after this
    /// returns true.
    /// </summary>
    bool IsValid(EftsFile efts);

    /// <summary>
    /// If the efts file is valid, this notification should be sent to a Notification Portal
    /// </summary>
    /// <returns></returns>
    Task SendDeleteNotification();

    /// <summary>
    /// If the efts file is valid, this notification should be sent to a Notification Portal
    /// </summary>
    /// <returns></returns>
    Task<string[]> SendTransmitNotification();
  }
}
