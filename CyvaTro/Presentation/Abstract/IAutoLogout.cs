/*
 * Contract with one Initialize call that takes no input and returns nothing.
 */
namespace CyvaTro.Presentation.Abstract {
  public interface IAutoLogout {
    void Initialize();
  }
}
