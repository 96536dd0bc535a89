/*
 * Queue contract: enqueue a reference id, or enqueue a message after a delay.
 */
namespace CyvaTro.Integration.Common.Abstract;

public interface IStorageQueueAccess
{
    Task AddMessageAsync(string referenceId, string queueName);
    Task AddMessageAsync(string message, string queueName, TimeSpan delay);
}
