using System.ComponentModel.Composition;

namespace CyvaTro.Lite.Abstract.Services;

/// <summary>Signs the current session out.</summary>
[InheritedExport]
public interface ILogoutService
{
    /// <summary>Logs the station out.</summary>
    void Logout();
}
