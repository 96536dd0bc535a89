using System.ComponentModel.Composition;
using CyvaTro.Lite.Abstract.Attributes;
using CyvaTro.Lite.Abstract.Core;

namespace CyvaTro.Lite.Concrete.Attributes;

/// <summary>Exports a control view model, keyed by its type, for the workflow steps to create (<see cref="IControlTypeMetadata"/>).</summary>
[MetadataAttribute]
[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
public class ControlTypeAttribute(Type type) : ExportAttribute(typeof(IControlViewModel)), IControlTypeMetadata
{
    /// <summary>
    /// Becomes metadata on the IControlViewModel export. AllowMultiple is false, so each class has
    /// one type.
    /// </summary>
    public Type Type { get; } = type;
}
