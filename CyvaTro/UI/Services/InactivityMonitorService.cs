/*
 * Sends an inactivity message on the default weak-reference messenger when Timeout passes after
 * Start or Reset with no later Reset or Stop; with an infinite period, each arming fires at most
 * once.
 */
using System;
using System.ComponentModel.Composition;
using System.Threading;
using CommunityToolkit.Mvvm.Messaging;
using CyvaTro.Messages;
using CyvaTro.UI.Abstract;

namespace CyvaTro.UI.Services
{
    /// <summary>
    /// Sends <see cref="InactivityDetectedMessage"/> once when <see cref="Timeout"/> passes without a <see cref="Reset"/>.
    /// </summary>
    [Export(typeof(IInactivityMonitorService))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class InactivityMonitorService : IInactivityMonitorService, IDisposable
    {
        private readonly Timer _timer;

        public InactivityMonitorService()
        {
            // This constructor leaves the timer off until Change is called, and the callback runs
            // on a thread-pool thread.
            _timer = new Timer(_ => WeakReferenceMessenger.Default.Send(new InactivityDetectedMessage()));
        }

        public TimeSpan Timeout { get; set; } = TimeSpan.FromSeconds(60);

        public void Start() => _timer.Change(Timeout, System.Threading.Timeout.InfiniteTimeSpan);

        public void Stop() => _timer.Change(System.Threading.Timeout.InfiniteTimeSpan, System.Threading.Timeout.InfiniteTimeSpan);

        public void Reset() => Start();

        public void Dispose() => _timer.Dispose();
    }
}
