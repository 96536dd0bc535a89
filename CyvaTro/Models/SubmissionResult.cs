namespace CyvaTro.Models;

/// <summary>
/// The result of an EFTS submission: no errors means it was accepted.
/// </summary>
public class SubmissionResult
{
    /// <summary>
    /// The cast selects the params constructor; null becomes an empty array, so Success is true.
    /// </summary>
    public SubmissionResult() : this((string[])null) { }

    public SubmissionResult(string error) : this(new[] { error }) { }

    public SubmissionResult(params string[] errors)
    {
        Errors = errors ?? [];
    }

    public string[] Errors { get; set; }

    public bool Success => Errors is null || Errors.Length == 0;
}
