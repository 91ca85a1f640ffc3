using System;
using System.Threading;

namespace Fenrevel.Core.App
{
    /// <summary>
    /// Runs an action on a thread-pool thread every given number of milliseconds until disposed.
    /// The next run is timed from the end of the previous one, so runs never overlap.
    /// </summary>
    public sealed class Poll : IDisposable
    {
        private readonly Action _action;
        private readonly int _interval;
        private readonly object _sync = new object();
        private readonly Timer _timer;
        private bool _isDisposed;

        private Poll(Action action, int interval)
        {
            _action = action;
            _interval = interval;
            _timer = new Timer(OnTick, null, interval, Timeout.Infinite);
        }

        public static Poll Create(Action action, int interval) => new Poll(action, interval);

        public void Dispose()
        {
            lock (_sync)
            {
                _isDisposed = true;
                _timer.Dispose();
            }
        }

        private void OnTick(object state)
        {
            _action();

            lock (_sync)
            {
                if (!_isDisposed)
                    _timer.Change(_interval, Timeout.Infinite);
            }
        }
    }
}
