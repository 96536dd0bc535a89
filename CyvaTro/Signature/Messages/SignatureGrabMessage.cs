/*
 * Empty marker message whose type alone makes CaptureInkViewModel save the drawn ink.
 */
namespace CyvaTro.Signature.Messages
{
    public class SignatureGrabMessage
    {
    }
}
