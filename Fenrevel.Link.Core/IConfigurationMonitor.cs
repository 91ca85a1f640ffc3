/*
 * Disposable monitor over the configuration, set going by calling Start.
 */
using System;

namespace Fenrevel.Link.Core
{
    public interface IConfigurationMonitor : IDisposable
    {
        void Start();
    }
}
