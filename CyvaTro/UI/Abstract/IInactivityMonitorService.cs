namespace CyvaTro.UI.Abstract
{
    /// <summary>
    /// Sends an <see cref="CyvaTro.Messages.InactivityDetectedMessage"/> when nothing happened for a while after <see cref="Start"/>.
    /// </summary>
    public interface IInactivityMonitorService
    {
        void Start();

        void Stop();

        void Reset();
    }
}
