/*
 * Defines the steps that ServerConfiguration queues for a device. Each step wraps one client call
 * and returns true only when that call succeeded, which is the signal for removing it from the
 * queue. ReadVersionStep stores the device's VersionInfo in the shared IConnectionState, and the
 * device and audio steps read it back to compare with ObjectConfiguration.Version, so the read
 * must run first. The BACnet steps then add the objects and set each notification class's
 * subscription.
 */
using System;
using System.Threading.Tasks;
using Fenrevel.Core.Threads;
using Fenrevel.Network.Native;

namespace Fenrevel.RennoVex.ClientProtocol
{
    /// <summary>
    /// A false result keeps the step queued, so ExecuteAsync can be called more than once on the
    /// same instance.
    /// </summary>
    internal abstract class ConnectionConfigurationStep
    {
        protected ConnectionConfigurationStep(IClient client)
        {
            Client = client;
        }

        public abstract Task<bool> ExecuteAsync();

        protected IClient Client { get; }
    }

    internal sealed class ReadVersionStep : ConnectionConfigurationStep
    {
        private readonly IConnectionState _state;
        private readonly ObjectUri        _uri;

        public ReadVersionStep(IClient client, ObjectUri uri, IConnectionState state) : base(client)
        {
            _state = state;
            _uri = uri;
        }

        public override async Task<bool> ExecuteAsync()
        {
            var response = await Client.GetVersionAsync(_uri).ConfigureAwait(false);

            // On failure the stored VersionInfo is left as it was.
            if(response.IsSuccess)
            {
                _state.VersionInfo = response.Body;
            }

            return response.IsSuccess;
        }
    }

    internal sealed class ConfigureDeviceStep : ConnectionConfigurationStep
    {
        private readonly ObjectConfiguration _configuration;
        private readonly IConnectionState    _state;

        public ConfigureDeviceStep(IClient client, ObjectConfiguration configuration, IConnectionState state) : base(client)
        {
            _state = state;
            _configuration = configuration;
        }

        /// <summary>
        /// If no version has been stored, the left side is null and differs from any non-null
        /// Version, so the push runs.
        /// </summary>
        public override async Task<bool> ExecuteAsync()
        {
            // When the device's database version already matches, the push is skipped and the step
            // counts as done.
            if(_state.VersionInfo?.DBVersionInfo != _configuration.Version)
            {
                var response = await Client.ConfigureDeviceAsync(_configuration).ConfigureAwait(false);
                // Both the transport result and a Success command response are needed. Any other
                // response keeps the step queued, and the full configuration is pushed again on
                // retry.
                var success = response.IsSuccess && response.Body == CommandResponse.Success;
                // After a successful push, the step waits 8 seconds before reporting success, so
                // the next step starts only after that pause.
                if(success) await Task.Delay(8000);
                return success;
            }

            return true;
        }
    }

    internal sealed class ConfigureAudioStep : ConnectionConfigurationStep
    {
        private readonly ObjectConfiguration  _configuration;
        private readonly IConnectionState     _state;

        public ConfigureAudioStep(IClient client, ObjectConfiguration configuration, IConnectionState state) : base(client)
        {
            _configuration = configuration;
            _state = state;
        }

        public override async Task<bool> ExecuteAsync()
        {
            // Same check and push as ConfigureDeviceStep: the whole ObjectConfiguration, audio
            // settings included, goes through ConfigureDeviceAsync.
            if(_state.VersionInfo?.DBVersionInfo != _configuration.Version)
            {
                var response = await Client.ConfigureDeviceAsync(_configuration).ConfigureAwait(false);
                var success = response.IsSuccess && response.Body == CommandResponse.Success;
                if(success) await Task.Delay(8000);
                return success;
            }

            return true;
        }
    }

    internal sealed class AddBacnetObjectsStep : ConnectionConfigurationStep
    {
        private readonly ObjectConfiguration _configuration;

        public AddBacnetObjectsStep(IClient client, ObjectConfiguration configuration) : base(client)
        {
            _configuration = configuration;
        }

        public override async Task<bool> ExecuteAsync()
        {
            // Bacnet is non-null here, since ServerConfiguration queues this step only when it is
            // set; the full MultipleInformation list is rebuilt and resent on each attempt.
            var response = await Client.ConfigureDevicesAsync(_configuration.Uri, _configuration.Bacnet.ToMultipleInformation()).ConfigureAwait(false);
            // Success requires both the transport result and the response code.
            var success = response.IsSuccess && response.Body.code == MultipleInformationResponseType.Success;
            // Waits 500 ms after success, before the subscription steps start.
            if(success) await Task.Delay(500);
            return success;
        }
    }

    internal sealed class AddBacnetNotificationClassSubscriptionStep : ConnectionConfigurationStep
    {
        private readonly bool      _isSubscribed;
        private readonly ObjectUri _uri;

        public AddBacnetNotificationClassSubscriptionStep(IClient client, ObjectUri uri, bool isSubscribed) : base(client)
        {
            _uri = uri;
            _isSubscribed = isSubscribed;
        }

        public override async Task<bool> ExecuteAsync()
        {
            // The flag picks between adding to and removing from the notify list; both count as
            // success only on a Success response.
            var response = await Client.SendCommandAsync(_uri, _isSubscribed ? ObjectCommandId.AddNotify : ObjectCommandId.RemoveNotify).ConfigureAwait(false);
            // A retry resends the same command, since the flag is fixed at construction.
            return response.IsSuccess && response.Body == CommandResponse.Success;
        }
    }
}
