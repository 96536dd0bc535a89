/*
 * Contract for a login page, identified by its PageName string.
 */
namespace CyvaTro.Abstract;

public interface ILoginPage
{
    string PageName { get; }
}
