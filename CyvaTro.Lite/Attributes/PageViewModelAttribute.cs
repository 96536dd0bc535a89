using System.ComponentModel.Composition;
using CyvaTro.Lite.Abstract.Attributes;

namespace CyvaTro.Lite.Attributes;

/// <summary>Names the page view model a page view shows (<see cref="IDataTemplateSelectorMetadata"/>).</summary>
[MetadataAttribute]
[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
public class PageViewModelAttribute(Type viewModelType) : Attribute, IDataTemplateSelectorMetadata
{
    /// <summary>
    /// MEF exposes this as ViewModelType export metadata, readable without creating the view.
    /// </summary>
    public Type ViewModelType { get; } = viewModelType;
}
