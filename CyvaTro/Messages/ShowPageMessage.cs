namespace CyvaTro.Messages;

/// <summary>
/// Asks the shell to show the page of the given name (sent by a navigation item).
/// </summary>
public record ShowPageMessage(string PageName);
