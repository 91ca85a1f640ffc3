/*
 * Puts an event aggregator behind IAppMessaging. Three notifications become publish and subscribe
 * calls on private event types: save requested, device error state, and configuration changed.
 * Every subscription token is returned to the caller and also kept in a dispose list, so disposing
 * the messaging object ends all subscriptions still open.
 */
using System;
using Fenrevel.Core.App;

namespace Fenrevel.Link.Core
{
    public sealed class AppMessaging : IAppMessaging, IDisposable
    {
        private readonly IEventAggregator _aggregator = new EventAggregator();
        private readonly DisposeList _disposables = new DisposeList();

        public void Dispose() => _disposables.Dispose();

        void IAppMessaging.SaveRequested() => _aggregator.GetEvent<SaveRequestedEvent>().Publish();

        IDisposable IAppMessaging.OnSaveRequested(Action action) => Subscribe(() => _aggregator.GetEvent<SaveRequestedEvent>().Subscribe(action));
        
        void IAppMessaging.DeviceErrorUpdated(bool hasErrors) => _aggregator.GetEvent<DeviceErrorUpdatedEvent>().Publish(hasErrors);

        IDisposable IAppMessaging.OnDeviceErrorUpdated(Action<bool> action) => Subscribe(() => _aggregator.GetEvent<DeviceErrorUpdatedEvent>().Subscribe(action));

        void IAppMessaging.ConfigurationChanged(bool hasChanges) => _aggregator.GetEvent<ConfigurationChangedEvent>().Publish(hasChanges);
        
        IDisposable IAppMessaging.OnConfigurationChanged(Action<bool> action) => Subscribe(() => _aggregator.GetEvent<ConfigurationChangedEvent>().Subscribe(action));

        /// <summary>
        /// Creates the subscription through the given factory and records its token before
        /// returning it. The caller may still dispose the token earlier.
        /// </summary>
        private IDisposable Subscribe(Func<IDisposable> createSubscription)
        {
            var disposable = createSubscription();
            _disposables.Add(disposable);
            return disposable;
        }

        /// <summary>
        /// The event types are private, so only this class can publish or subscribe to them.
        /// </summary>
        private sealed class SaveRequestedEvent : PubSubEvent { }
        private sealed class DeviceErrorUpdatedEvent : PubSubEvent<bool> { }
        private sealed class ConfigurationChangedEvent : PubSubEvent<bool> { }
    }
}
