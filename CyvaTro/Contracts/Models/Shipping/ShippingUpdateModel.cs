/*
 * Requests a change of shipping method for the appointment with this id.
 */
namespace CyvaTro.Contracts.Models.Shipping
{
    public class ShippingUpdateModel
    {
        public string? AppointmentId { get; set; }
        public string? ShippingMethod { get; set; }
    }
}
