namespace CyvaTro.Models;

/// <summary>
/// The station registered for this machine's serial number (GET api/station/{serial}), handed to
/// <c>IPreInitialization.InitializeSettings</c> and <c>EnrollmentType.PreInitializeSettings</c>.
/// </summary>
public class Station
{
}
