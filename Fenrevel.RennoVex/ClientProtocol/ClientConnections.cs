using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Fenrevel.RennoVex.ClientProtocol
{
    /// <summary>
    /// Manages client (cloud) side configuration.
    /// </summary>
    internal sealed class ClientConnections
    {
        private readonly IClient _client;
        private readonly CancellationToken _token;
        private readonly ObjectConfiguration _clientConfiguration;
        private readonly Dictionary<string, ServerConfiguration> _serverConfigurations;
        private bool _isClientConfigured;

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientConnections"/> class.
        /// </summary>
        /// <param name="client">The client.</param>
        /// <param name="clientConfiguration">The client configuration.</param>
        /// <param name="serverConfigurations">The server configurations.</param>
        /// <param name="token">The token.</param>
        public ClientConnections(IClient client, ObjectConfiguration clientConfiguration, IEnumerable<ObjectConfiguration> serverConfigurations, CancellationToken token)
        {
            _client = client;
            _token = token;
            _clientConfiguration = clientConfiguration;
            // Servers are keyed by the ordinal text of their URI; duplicate URIs make ToDictionary
            // throw, so every server must have its own URI.
            _serverConfigurations = serverConfigurations.Select(r => new ServerConfiguration(_client, r)).ToDictionary(r => ObjectUri.Create(r.Configuration.Uri).ToString(), StringComparer.Ordinal);
        }

        /// <summary>
        /// Configures the asynchronous.
        /// </summary>
        public async Task ConfigureAsync()
        {
            await _client.ConfigureDeviceAsync(_clientConfiguration).ConfigureAwait(false);
            // The flag is set even if the client configuration response was a failure, because
            // only completion of the await is checked.
            _isClientConfigured = true;
            ConfigureServers();
        }

        /// <summary>
        /// Adds the asynchronous.
        /// </summary>
        /// <param name="endPoint">The end point.</param>
        public async Task AddAsync(ObjectUriEndPoint endPoint)
        {
            // Endpoints without a URI are ones whose prefix has to be learned from the device's
            // local configuration.
            var incompleteEndPoints = _clientConfiguration.EndPoints.Where(ep => ep.Uri == null).ToList();

            // Sometimes the server will automatically recover empty Ethernet UDP routes. If the client
            // is reconfigured with the original local routes, we will be left with an empty new URL e.g. !RennoVex_B, which are useless.
            // This corrects the situation when the client detects it is connected.
            if (incompleteEndPoints.Count > 0)
            {
                var response = await _client.GetLocalConfigurationAsync().ConfigureAwait(false);

                if (response.IsSuccess)
                {
                    foreach (var incompleteEndPoint in incompleteEndPoints)
                    {
                        // Each incomplete endpoint is given the prefix of the route with its own
                        // type and address.
                        var localRoute = response.Body.Routes.FirstOrDefault(r => r.Type == incompleteEndPoint.Type && r.IPOrNetBIOSName == incompleteEndPoint.IPAddress);

                        if (localRoute != null)
                        {
                            incompleteEndPoint.Uri = localRoute.UriPrefix;
                        }
                    }
                }
            }

            // When the same endpoint is already present, nothing changes and no reconfiguration is
            // sent; otherwise the reconfiguration also carries the prefixes learned above.
            var route = _clientConfiguration.EndPoints.FirstOrDefault(r => r.Type == endPoint.Type && (string)r.Uri == endPoint.Uri.ToString() && r.IPAddress == endPoint.IPAddress);

            if (route == null)
            {
                //Remove old configuration.
                _clientConfiguration.EndPoints
                    .Where(c => c.Type == Fenrevel.Network.Native.ObjectType.FenrevelComm)
                    .ToList()
                    .ForEach(c => _clientConfiguration.EndPoints.Remove(c));
                _clientConfiguration.EndPoints.Add(endPoint);

                //Re-configure client.
                await _client.ConfigureDeviceAsync(_clientConfiguration).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Called when the connection has been updated asynchronously.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="ConnectionEventArgs"/> instance containing the event data.</param>
        public async void OnConnectionUpdate(object sender, ConnectionEventArgs e)
        {
            var serverConfiguration = _serverConfigurations.GetValueOrDefault(e.Uri);

            if (serverConfiguration != null)
            {
                // Only a real change in connection state triggers work, so repeated events with
                // the same state do nothing.
                if (serverConfiguration.IsConnected != e.IsConnected)
                {
                    serverConfiguration.IsConnected = e.IsConnected;

                    // Servers are not configured before the client itself, since ConfigureServers
                    // handles the first pass once the client is configured.
                    if (_isClientConfigured)
                    {
                        await serverConfiguration.ConfigureAsync(_token);
                    }
                }
            }
        }

        /// <summary>
        /// Configures the servers asynchronously.
        /// </summary>
        private void ConfigureServers()
        {
            // Do not return the task, as mobile clients should not wait for
            // the device to connect. 
            Task.WhenAll(_serverConfigurations.Values.Select(server => server.ConfigureAsync(_token)).ToList());
        }
    }
}
