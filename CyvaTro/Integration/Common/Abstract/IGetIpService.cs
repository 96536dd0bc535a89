/*
 * Contract that returns an IP address as a string, asynchronously.
 */
namespace CyvaTro.Integration.Common.Abstract
{
    public interface IGetIpService
    {
        Task<string> GetAsync();
    }
}
