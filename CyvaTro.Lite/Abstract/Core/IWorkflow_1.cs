namespace CyvaTro.Lite.Abstract.Core;

/// <summary>
/// Workflow producing a result of type <typeparamref name="R"/>.
/// </summary>
public interface IWorkflow<R> : IWorkflow
{
    /// <summary>Maps the accumulated step output into the workflow's typed result.</summary>
    Func<R> ResultMap { get; set; }
}
