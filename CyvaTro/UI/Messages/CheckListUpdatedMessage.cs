namespace CyvaTro.UI.Messages
{
    /// <summary>Sent by a <see cref="CyvaTro.UI.Model.Controls.CheckListItem"/> when it is checked or unchecked.</summary>
    public class CheckListUpdatedMessage
    {
    }
}
