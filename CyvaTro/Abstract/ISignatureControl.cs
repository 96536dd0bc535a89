/*
 * Signature control contract with paired Start and Stop operations.
 */
namespace CyvaTro.Abstract;

public interface ISignatureControl
{
    void Start();

    void Stop();
}
