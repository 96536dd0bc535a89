namespace CyvaTro.Messages
{
    /// <summary>Sent by the enrollment options when the current enrollment is closed.</summary>
    public class EnrollmentClosedMessage
    {
    }
}
