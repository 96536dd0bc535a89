using CyvaTro.Lite.Concrete.Events;

namespace CyvaTro.Lite.Abstract.Core;

/// <summary>Contract for the control view model a workflow step drives.</summary>
public interface IControlViewModel : IComponentViewModel
{
    /// <summary>Whether the control advances automatically.</summary>
    bool AutoNext { get; set; }

    /// <summary>Whether the user may go back from this control.</summary>
    bool AllowBack { get; set; }

    /// <summary>Raised when the control's state changes.</summary>
    event EventHandler ControlUpdated;

    /// <summary>Raised when the control asks to move to the next or previous step.</summary>
    event EventHandler<ServiceNavigationEventArgs> RequestNavigate;

    /// <summary>Called after the control's view is loaded.</summary>
    void Loaded();

    /// <summary>Validates the control's input.</summary>
    bool Validate();

    /// <summary>Called after the control's view is unloaded.</summary>
    void Unloaded();
}
