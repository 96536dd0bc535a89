namespace CyvaTro.Lite.Enums;

/// <summary>Supported form layouts.</summary>
public enum FormTypes
{
    /// <summary>Standard FD-258 fingerprint card layout.</summary>
    FD258,

    /// <summary>Departmental order layout.</summary>
    DepartmentalOrder,

    /// <summary>Authorized recipient layout.</summary>
    AuthorizedRecipient,

    /// <summary>FINRA layout.</summary>
    FINRA,

    /// <summary>Print-only layout.</summary>
    PrintOnly
}
