/*
 * Declares a factory that supplies the hand check instance to use.
 */
namespace CyvaTro.Fingerprint.Checks.Abstract;

public interface IHandCheckFactory
{
    IHandCheck Create();
}
