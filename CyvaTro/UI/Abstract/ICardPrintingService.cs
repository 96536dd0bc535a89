/*
 * Contract for an appointment's card copies, shipping method, status events and shipping
 * summaries, each keyed by appointment id; CardPrintingService implements it over HTTP.
 */
using System.Threading.Tasks;
using CyvaTro.Contracts.Enums;
using CyvaTro.Contracts.Models.Shipping;

namespace CyvaTro.UI.Abstract
{
    public interface ICardPrintingService
    {
        Task UpdateCardCopiesAsync(string appointmentId, int copies);

        Task UpdateShippingMethodAsync(string appointmentId, string shippingMethod);

        Task AddAppointmentEventAsync(string appointmentId, AppointmentStatus status);

        Task<ShippingSummary[]> GetShippingMethodsAsync(string appointmentId);
    }
}
