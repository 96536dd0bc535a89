using CyvaTro.Lite.Abstract.Core;
using CyvaTro.Lite.Concrete.Events;

namespace CyvaTro.Lite.Models;

/// <summary>
/// The ordered steps of a service; the first step is the active one when it starts.
/// Passes the steps' updates and navigation requests on to the service page.
/// </summary>
public class Workflow<R> : IWorkflow<R>
{
    public Workflow(IEnumerable<IStepViewModel> steps)
    {
        // The steps are materialised once, so the handlers hooked below and the flags set in
        // Initialize act on the same step objects.
        Steps = steps.ToList();

        foreach (var step in Steps)
        {
            step.StepUpdated += OnStepUpdated;
            step.RequestNavigate += OnRequestNavigate;
        }

        // Initialize only marks the first step. Calling it again does not clear flags on other
        // steps.
        Initialize();
    }

    public IEnumerable<IStepViewModel> Steps { get; set; }

    public Func<R> ResultMap { get; set; }

    public void Initialize()
    {
        var first = Steps.FirstOrDefault();

        // With no steps, nothing is marked active or visited.
        if (first is null)
        {
            return;
        }

        first.IsActive = true;
        first.Visited = true;
    }

    public event EventHandler WorkflowUpdated;
    public void OnStepUpdated(object sender, EventArgs e)
    {
        // The original step stays the sender, not the workflow.
        WorkflowUpdated?.Invoke(sender, e);
    }

    public event EventHandler<ServiceNavigationEventArgs> RequestNavigate;
    public void OnRequestNavigate(object sender, ServiceNavigationEventArgs e)
    {
        // The step's navigation arguments are passed on unchanged.
        RequestNavigate?.Invoke(sender, e);
    }
}
