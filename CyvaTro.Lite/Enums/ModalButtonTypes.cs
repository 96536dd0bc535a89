namespace CyvaTro.Lite.Enums;

/// <summary>Buttons a modal can present.</summary>
public enum ModalButtonTypes
{
    /// <summary>Accept the modal's content and continue.</summary>
    Accept,

    /// <summary>Cancel the modal.</summary>
    Cancel,

    /// <summary>Close the modal.</summary>
    Close,

    /// <summary>Dismiss the modal as affirmative (OK).</summary>
    Ok,

    /// <summary>Retry the action that raised the modal.</summary>
    Retry,

    /// <summary>Confirm the modal as affirmative (Yes).</summary>
    Yes,

    /// <summary>Dismiss the modal as negative (No).</summary>
    No,

    /// <summary>Report the action as failed.</summary>
    Fail,
}
