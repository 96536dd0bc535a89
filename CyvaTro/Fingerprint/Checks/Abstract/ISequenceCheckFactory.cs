/*
 * Declares a factory that supplies the sequence check instance to use.
 */
namespace CyvaTro.Fingerprint.Checks.Abstract;

public interface ISequenceCheckFactory
{
    ISequenceCheck Create();
}
