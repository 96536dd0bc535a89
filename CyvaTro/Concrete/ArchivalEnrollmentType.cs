namespace CyvaTro.Concrete;

/// <summary>
/// An enrollment type whose files may be archived (the demographic pages offer archiving for these).
/// </summary>
public abstract class ArchivalEnrollmentType : EnrollmentType
{
}
