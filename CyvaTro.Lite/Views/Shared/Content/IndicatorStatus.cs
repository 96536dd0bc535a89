namespace CyvaTro.Lite.Views.Shared.Content;

/// <summary>Status reported by a footer indicator icon.</summary>
public enum IndicatorStatus
{
    /// <summary>The peripheral is ready.</summary>
    Success,

    /// <summary>The peripheral needs attention.</summary>
    Warning,

    /// <summary>The peripheral reported a fault or is unreachable.</summary>
    Error,

    /// <summary>The indicator does not apply.</summary>
    NotApplicable,
}
