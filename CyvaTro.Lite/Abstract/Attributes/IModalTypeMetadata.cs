namespace CyvaTro.Lite.Abstract.Attributes;

/// <summary>MEF metadata carrying the modal ViewModel type a modal VM emitter should resolve.</summary>
public interface IModalTypeMetadata
{
    /// <summary>The modal ViewModel type this emitter is keyed to.</summary>
    Type Type { get; }
}
