namespace CyvaTro.Exceptions;

/// <summary>
/// A backend call failed; the message is the server's answer (or the cause).
/// </summary>
public class DataAccessException : Exception
{
    /// <summary>
    /// isServerError lets callers tell the server's answer from a failure of the call itself.
    /// </summary>
    public DataAccessException(string message, bool isServerError) : base(message)
    {
        IsServerError = isServerError;
    }

    public bool IsServerError { get; }
}
