using CyvaTro.Lite.Enums;

namespace CyvaTro.Lite.Models.Modals;

/// <summary>A button of a modal window; <see cref="Value"/> becomes the window's dialog result.</summary>
public class ModalButton(ModalButtonTypes type, bool? value = null)
{
    public ModalButtonTypes Type { get; } = type;

    /// <summary>
    /// An explicit value wins. Otherwise Accept, Ok and Yes give true, Cancel, No and Fail give
    /// false, and any other type gives null.
    /// </summary>
    public bool? Value { get; } = value ?? type switch
    {
        ModalButtonTypes.Accept or ModalButtonTypes.Ok or ModalButtonTypes.Yes => true,
        ModalButtonTypes.Cancel or ModalButtonTypes.No or ModalButtonTypes.Fail => false,
        _ => null
    };

    /// <summary>
    /// The caption is the enum member name, so renaming a member changes the button text.
    /// </summary>
    public string Text => Type.ToString();
}
