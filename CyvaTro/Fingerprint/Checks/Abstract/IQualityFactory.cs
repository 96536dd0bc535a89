/*
 * Declares a factory that supplies the quality check instance to use.
 */
namespace CyvaTro.Fingerprint.Checks.Abstract;

public interface IQualityFactory
{
    IQuality Create();
}
