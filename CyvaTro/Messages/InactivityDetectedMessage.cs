namespace CyvaTro.Messages
{
    /// <summary>Sent by the inactivity monitor when its time ran out.</summary>
    public class InactivityDetectedMessage
    {
    }
}
