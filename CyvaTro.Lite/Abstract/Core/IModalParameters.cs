namespace CyvaTro.Lite.Abstract.Core;

/// <summary>Non-generic view of a request to show a modal window of a known type.</summary>
public interface IModalParameters
{
    /// <summary>Concrete type of the modal view model to show.</summary>
    Type Type { get; set; }
}
