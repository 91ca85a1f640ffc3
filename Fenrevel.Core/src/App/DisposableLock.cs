using System;

namespace Fenrevel.Core.App
{
    /// <summary>
    /// Serializes all use of a disposable resource. Once the lock is disposed, which disposes the
    /// resource, locked calls no longer run.
    /// </summary>
    public sealed class DisposableLock : IDisposable
    {
        private readonly IDisposable _resource;
        private readonly object _sync = new object();
        private bool _isDisposed;

        public DisposableLock(IDisposable resource) => _resource = resource;

        public void Lock(Action action)
        {
            lock (_sync)
            {
                if (!_isDisposed)
                    action();
            }
        }

        /// <summary>
        /// The function's result, or the default value once the lock is disposed.
        /// </summary>
        public T Lock<T>(Func<T> function)
        {
            lock (_sync)
            {
                return _isDisposed ? default : function();
            }
        }

        public void Dispose()
        {
            lock (_sync)
            {
                if (_isDisposed)
                    return;

                _isDisposed = true;
                _resource.Dispose();
            }
        }
    }
}
