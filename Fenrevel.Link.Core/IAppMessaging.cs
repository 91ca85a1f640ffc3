/*
 * Pairs each notification with a subscription method. Senders raise save requests, device-error
 * flags and configuration-change flags. Listeners register handlers through the On methods, and
 * each registration is returned as an IDisposable.
 */
using System;

using Fenrevel.Core.Extensions;

namespace Fenrevel.Link.Core
{
    public interface IAppMessaging : IDisposable
    {
        void SaveRequested();

        IDisposable OnSaveRequested(Action action);

        void DeviceErrorUpdated(bool hasErrors);

        IDisposable OnDeviceErrorUpdated(Action<bool> action);

        void ConfigurationChanged(bool hasChanges);

        IDisposable OnConfigurationChanged(Action<bool> action);
    }
}
