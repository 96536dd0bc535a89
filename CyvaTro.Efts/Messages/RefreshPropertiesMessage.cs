/*
 * An empty message type with no members, so only its arrival can carry meaning.
 */
namespace CyvaTro.Efts.Messages
{
    public class RefreshPropertiesMessage
    {
        public RefreshPropertiesMessage()
        {
        }
    }
}
