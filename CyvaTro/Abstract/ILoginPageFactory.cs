/*
 * Factory contract whose Create method supplies an ILoginPage implementation.
 */
namespace CyvaTro.Abstract;

public interface ILoginPageFactory
{
    ILoginPage Create();
}
