/*
 * Disposable count that raises CountChanged with its T key; Count is nullable.
 */
using Fenrevel.Licensing;
using System;


namespace Fenrevel.RennoVex.Core.Licensing
{
    public interface ITrackedConnectionCount<T> : IDisposable
    {
        event EventHandler<T> CountChanged;
        int? Count { get; }
    }
}
