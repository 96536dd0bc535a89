using System.ComponentModel.Composition;

namespace CyvaTro.Lite.Abstract.Core;

/// <summary>Lifecycle and dependency-injection contract for every view model in this project.</summary>
[InheritedExport(typeof(IBaseViewModel))]
public interface IBaseViewModel
{
    /// <summary>Performs component-specific initialization before the owning view is displayed.</summary>
    void Initialize();

    /// <summary>Releases any managed and/or unmanaged resources held by this view model.</summary>
    void Dispose();

    /// <summary>Satisfies MEF imports of the object after its construction.</summary>
    void ImportMEF();
}
