/*
 * Declares a factory that supplies the angle check instance to use.
 */
namespace CyvaTro.Fingerprint.Checks.Abstract;

public interface IAngleCheckFactory
{
    IAngleCheck Create();
}
