using System.ComponentModel.Composition;
using CyvaTro.Lite.Abstract.Attributes;

namespace CyvaTro.Lite.Attributes;

/// <summary>Names the control view model a step view shows (<see cref="IDataTemplateSelectorMetadata"/>).</summary>
[MetadataAttribute]
[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
public class StepViewModelAttribute(Type viewModelType) : Attribute, IDataTemplateSelectorMetadata
{
    /// <summary>
    /// MEF exposes this as ViewModelType export metadata, readable without creating the view.
    /// </summary>
    public Type ViewModelType { get; } = viewModelType;
}
