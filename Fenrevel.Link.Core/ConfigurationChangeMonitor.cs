/*
 * Once Start is called, polls every second, comparing the current and new configuration XML. On
 * every tick it publishes ConfigurationChanged: true when they differ, false when they match.
 * Dispose stops the polling, and does nothing if Start was never called.
 */
using System;
using Fenrevel.Core.App;

namespace Fenrevel.Link.Core
{
    public sealed class ConfigurationChangeMonitor : IConfigurationMonitor, IDisposable
    {
        private readonly IAppMessaging _messaging;
        private readonly IConfigurationXmlComparer _comparer;
        private IDisposable _monitor;
        
        public ConfigurationChangeMonitor(IAppMessaging messaging, IConfigurationXmlComparer comparer)
        {
            _messaging = messaging;
            _comparer = comparer;
        }

        public void Start() => _monitor = Poll.Create(CheckForChanges, (int)TimeSpan.FromSeconds(1).TotalMilliseconds);

        public void Dispose() => _monitor?.Dispose();

        private void CheckForChanges() => _messaging.ConfigurationChanged(!_comparer.ContentsEqual());
    }
}
