/*
 * Contract for a heading-and-message prompt whose choice comes back as a bool.
 */
namespace CyvaTro.Fingerprint.Abstract
{
    public interface IDialogOkCancel
    {
        bool Show(FingercyvaTroner scanner, string heading, string message);
    }
}
