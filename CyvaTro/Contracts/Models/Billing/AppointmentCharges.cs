namespace CyvaTro.Contracts.Models.Billing
{
    /// <summary>The backend's reply to a kiosk submission (api/enrollment/kiosk/{userName}): the charges of the enrollment.</summary>
    public class AppointmentCharges
    {
    }
}
