/*
 * Empty marker message; receivers react to its type alone, since it carries no data.
 */
namespace CyvaTro.Signature.Messages
{
    public class StartCaptureMessage
    {
    }
}
