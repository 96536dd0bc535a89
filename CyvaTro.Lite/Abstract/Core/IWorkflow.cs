using CyvaTro.Lite.Concrete.Events;

namespace CyvaTro.Lite.Abstract.Core;

/// <summary>Non-generic contract for a workflow: an ordered collection of steps driving a user task to completion.</summary>
public interface IWorkflow
{
    /// <summary>The ordered steps making up the workflow.</summary>
    IEnumerable<IStepViewModel> Steps { get; set; }

    /// <summary>Sets up the workflow.</summary>
    void Initialize();

    /// <summary>Raised whenever the workflow's overall state changes (e.g. step progression).</summary>
    event EventHandler WorkflowUpdated;

    /// <summary>Handles step updates.</summary>
    void OnStepUpdated(object sender, EventArgs e);

    /// <summary>Raised when the workflow requests navigation between steps.</summary>
    event EventHandler<ServiceNavigationEventArgs> RequestNavigate;

    /// <summary>Handles step navigation requests.</summary>
    void OnRequestNavigate(object sender, ServiceNavigationEventArgs e);
}
