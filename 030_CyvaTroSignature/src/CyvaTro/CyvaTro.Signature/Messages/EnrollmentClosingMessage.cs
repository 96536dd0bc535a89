namespace CyvaTro.Messages
{
    public class EnrollmentClosingMessage
    {
    }
}
