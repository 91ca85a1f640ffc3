/*
 * Runs an ordered queue of configuration steps against a connected server and resumes where it
 * stopped after a disconnect. The constructor fixes the order: read the version, then configure
 * either audio or the device, then, when BACnet settings exist, add the BACnet objects and one
 * subscription step per notification class object. The first two steps receive this instance as
 * their IConnectionState. ConfigureAsync drains the queue while connected and not cancelled, and
 * it does nothing until the caller sets IsConnected.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using System.Collections.Generic;
using Fenrevel.Network.Native;
// ReSharper disable SuspiciousTypeConversion.Global

namespace Fenrevel.RennoVex.ClientProtocol
{
    internal sealed class ServerConfiguration : IConnectionState
    {
        private readonly object _lock = new object();
        private readonly Queue<ConnectionConfigurationStep> _steps = new Queue<ConnectionConfigurationStep>();
        private bool _isConfiguring;

        public ServerConfiguration(IClient client, ObjectConfiguration configuration)
        {
            Configuration = configuration;

            _steps.Enqueue(new ReadVersionStep(client, Configuration.Uri, this));

            if(configuration.AudioClient != null)
            {
                _steps.Enqueue(new ConfigureAudioStep(client, Configuration, this));
            }
            else
            {
                _steps.Enqueue(new ConfigureDeviceStep(client, Configuration, this));
            }

            if(Configuration.Bacnet != null)
            {
                _steps.Enqueue(new AddBacnetObjectsStep(client, Configuration));

                Configuration.Bacnet.Devices
                             .SelectMany(d => d.Objects)
                             .Where(o => o.Type == ObjectType.BacnetNotificationClass)
                             .ForEach(o => _steps.Enqueue(new AddBacnetNotificationClassSubscriptionStep(client, o.Uri, o.IsSubscribed)));
            }
        }

        public bool IsConnected
        {
            get;
            set;
        }

        public ObjectConfiguration Configuration
        {
            get;
        }

        VersionInfo IConnectionState.VersionInfo
        {
            get;
            set;
        }

        public async Task ConfigureAsync(CancellationToken token)
        {
            lock(_lock)
            {
                // A call made while another run is active, or while disconnected, returns at once
                // instead of waiting for the running one.
                if(_isConfiguring || IsConnected == false)
                {
                    return;
                }

                _isConfiguring = true;
            }

            try
            {
                while(token.IsCancellationRequested == false && _steps.Count > 0)
                {
                    var step = _steps.Peek();

                    // A step that returns false stays at the head and runs again on the next pass,
                    // so no step is skipped.
                    if(await step.ExecuteAsync().ConfigureAwait(false))
                    {
                        _steps.Dequeue();
                    }

                    lock(_lock)
                    {
                        // The connection is rechecked after every step; on a drop the loop stops
                        // and the remaining steps wait for a later call.
                        _isConfiguring = IsConnected;

                        if(_isConfiguring == false)
                        {
                            break;
                        }
                    }
                }
            }
            finally
            {
                // A cancelled or failed run lets a later call run the remaining steps.
                lock(_lock)
                {
                    _isConfiguring = false;
                }
            }
        }
    }
}
