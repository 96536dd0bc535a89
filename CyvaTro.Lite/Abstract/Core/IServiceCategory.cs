using System.Windows.Controls;

namespace CyvaTro.Lite.Abstract.Core;

/// <summary>A grouping of services presented together on the services menu.</summary>
public interface IServiceCategory
{
    /// <summary>Display name of the category.</summary>
    string Name { get; }

    /// <summary>Short description of what the services in this category have in common.</summary>
    string Description { get; }

    /// <summary>Icon displayed alongside the category name.</summary>
    Viewbox Icon { get; set; }

    /// <summary>The individual services listed in this category.</summary>
    IEnumerable<IService> Services { get; set; }
}
