using System.Windows.Controls;

namespace CyvaTro.Lite.Abstract.Core;

/// <summary>A single self-contained workflow service (e.g. fingerprint capture) listed inside a service category.</summary>
public interface IService
{
    /// <summary>Display name shown on the service's menu tile.</summary>
    string Name { get; set; }

    /// <summary>Short description shown alongside the service name.</summary>
    string Description { get; set; }

    /// <summary>Workflow executed when the service is selected.</summary>
    IWorkflow Workflow { get; set; }
}
