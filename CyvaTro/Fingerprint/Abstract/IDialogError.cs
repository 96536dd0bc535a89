/*
 * Contract for showing a heading and message against a scanner, returning nothing.
 */
namespace CyvaTro.Fingerprint.Abstract
{
    public interface IDialogError
    {
        void Show(FingercyvaTroner scanner, string heading, string message);
    }
}
