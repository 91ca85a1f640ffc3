/*
 * Passes each routed command line to every registered handler in registration order. WaitOne(0)
 * never blocks: while a route is still running, the gate is unsignaled, so a second route is
 * dropped rather than queued.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace Fenrevel.Link.Core
{
    internal sealed class AppCommandLine : IDisposable 
    {
        private readonly List<ICommandLineHandler> _handlers = new List<ICommandLineHandler>();
        private readonly AutoResetEvent _waitHandle = new AutoResetEvent(true);

        public void Route(string[] commandLine)
        {
            if (_waitHandle.WaitOne(0))
            {
                _handlers.ForEach(handler => handler.OnRunning(commandLine));
                _waitHandle.Set();
            }
        }

        public void Register(ICommandLineHandler handler) => _handlers.Add(handler);

        public void Dispose() => _handlers.Clear();
    }
}
