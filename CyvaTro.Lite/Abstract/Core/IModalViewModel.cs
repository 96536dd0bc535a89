using CyvaTro.Lite.Models.Modals;
using System.ComponentModel.Composition;

namespace CyvaTro.Lite.Abstract.Core;

/// <summary>Contract for view models that are presented as modal windows.</summary>
[InheritedExport]
public interface IModalViewModel : IBaseViewModel
{
    /// <summary>Closes the modal window.</summary>
    void Close();

    /// <summary>Called after the modal window finishes loading.</summary>
    void Loaded();

    /// <summary>Validates the modal's input.</summary>
    bool Validate();

    /// <summary>Called after the modal window is unloaded.</summary>
    void Unloaded();

    /// <summary>The message body displayed in the modal.</summary>
    string Message { get; set; }

    /// <summary>The buttons offered to the user, in display order.</summary>
    List<ModalButton> ButtonTypes { get; set; }
}
