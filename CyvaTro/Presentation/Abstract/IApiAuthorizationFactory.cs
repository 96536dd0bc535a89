using CyvaTro.Presentation.Abstract.DataAccess.Admin;

namespace CyvaTro.Presentation.Abstract {
  /// <summary>
  /// The main purpose of this service is to essentially instantiate the AuthorizationDataAccess
  /// services (which are heavy) in a lazy manner for interfaces which depend on it for instantiation purposes.
  /// </summary>
  public interface IApiAuthorizationFactory {
    /// <summary>
    /// Invoke at time of use rather than in constructors, keeping construction lazy.
    /// </summary>
    IAuthorizationDataAccess Create();
  }
}
