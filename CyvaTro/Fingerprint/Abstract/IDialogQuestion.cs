/*
 * Contract for a prompt that returns bool and exposes a settable retry counter.
 */
namespace CyvaTro.Fingerprint.Abstract
{
    public interface IDialogQuestion
    {
        int RetryAttempts { get; set; }
        bool Show(FingercyvaTroner scanner, string heading, string message);
    }
}
