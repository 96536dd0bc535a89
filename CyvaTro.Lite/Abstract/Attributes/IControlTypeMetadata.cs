namespace CyvaTro.Lite.Abstract.Attributes;

/// <summary>MEF metadata carrying the ControlViewModel type a WorkflowRenderer should resolve.</summary>
public interface IControlTypeMetadata
{
    /// <summary>The ControlViewModel type this WorkflowRenderer is keyed to.</summary>
    Type Type { get; }
}
