using System.Windows.Input;

namespace CyvaTro.Lite.Models.Messages;

/// <summary>Sent by the main window with the keys held down, in the order pressed.</summary>
public class KeyPressedMessage(List<Key> keys)
{
    /// <summary>
    /// Holds the caller's list itself, so later changes to that list show here.
    /// </summary>
    public List<Key> Keys { get; } = keys;
}
