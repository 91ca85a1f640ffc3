/*
 * Scoped monitor lock: the constructor enters the monitor of the given object and Dispose exits
 * it, so a using block holds the lock exactly for its body, even when an exception leaves it.
 */
namespace Fenrevel { namespace NativeCore
{
    using System;
    using System.Runtime;
    using System.Threading;
    using System.Runtime.InteropServices;
    class Lock
        : IDisposable
    {
        private object object_;
        public Lock(object @object)
        {
            object_ = @object;
            Monitor.Enter(object_);
        }

        protected virtual void Dispose([MarshalAsAttribute(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                Monitor.Exit(object_);
            }

        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

    }

}}
