using CyvaTro.Lite.Concrete.Events;
using CyvaTro.Lite.ViewModel.Core;
using System.Windows.Controls;

namespace CyvaTro.Lite.Abstract.Core;

/// <summary>The unit of work a workflow advances through: a named step wrapping one control view model.</summary>
public interface IStepViewModel
{
    /// <summary>Stable identifier for the step, used to look up specific steps in a workflow.</summary>
    string Name { get; set; }

    /// <summary>Short label displayed for the step.</summary>
    string Title { get; set; }

    /// <summary>Longer description of the step.</summary>
    string Description { get; set; }

    /// <summary>The child control view model the step drives.</summary>
    ControlViewModel Control { get; set; }

    /// <summary>Whether this step is the workflow's current step.</summary>
    bool IsActive { get; set; }

    /// <summary>Whether this step has been reached at least once.</summary>
    bool Visited { get; set; }

    /// <summary>Workflow progress reported by this step.</summary>
    double ProgressPercentage { get; set; }

    /// <summary>Raised when the step is updated.</summary>
    event EventHandler StepUpdated;

    /// <summary>Handles updates from the step's control view model.</summary>
    void OnControlUpdated(object sender, EventArgs e);

    /// <summary>Raised when navigation away from this step (next/back) is requested.</summary>
    event EventHandler<ServiceNavigationEventArgs> RequestNavigate;

    /// <summary>Handles navigation requests.</summary>
    void OnRequestNavigate(object sender, ServiceNavigationEventArgs e);
}
