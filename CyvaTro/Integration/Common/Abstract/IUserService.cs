/*
 * Contract exposing a single read-only UserId string to its consumers.
 */
namespace CyvaTro.Integration.Common.Abstract
{
    public interface IUserService
    {
        string UserId { get; }
    }
}
