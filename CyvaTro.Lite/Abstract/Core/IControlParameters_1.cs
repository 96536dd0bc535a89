namespace CyvaTro.Lite.Abstract.Core;

/// <summary>Request to load a control VM of a known type, carrying parameters of type <typeparamref name="P"/>.</summary>
public interface IControlParameters<P> : IControlParameters
{
    /// <summary>Typed parameters handed to the resulting control view model.</summary>
    P Params { get; set; }
}
