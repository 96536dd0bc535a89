/*
 * Contract that builds a FingercyvaTroner, with or without full initialization, and returns a
 * serial number string.
 */
namespace CyvaTro.Fingerprint.Abstract
{
    public interface IFingercyvaTronerFactory
    {
        FingercyvaTroner Create(bool fullInitialize);
        string GetSerialNo();
    }
}
