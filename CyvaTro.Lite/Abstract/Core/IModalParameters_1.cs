namespace CyvaTro.Lite.Abstract.Core;

/// <summary>Request to show a modal window of a known type, with parameters of type <typeparamref name="P"/>.</summary>
public interface IModalParameters<P> : IModalParameters
{
    /// <summary>Typed parameters handed to the resulting modal view model.</summary>
    P Params { get; set; }
}
