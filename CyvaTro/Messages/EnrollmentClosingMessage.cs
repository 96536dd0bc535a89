namespace CyvaTro.Messages
{
    /// <summary>Sent by the enrollment options when the current enrollment is about to close.</summary>
    public class EnrollmentClosingMessage
    {
    }
}
