using Fenrevel.Core.App;
using Fenrevel.Network.Native;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Fenrevel.RennoVex.ClientProtocol
{
    /// <summary>
    /// A simple low level interface layer between RennoVex and a networked device that implements
    /// the RennoVex protocol. 
    /// </summary>
    public sealed class Client : IClient, IDisposable
    {
        /// <summary>
        /// Every continuation in ConnectAsync and every server configuration started by
        /// ClientConnections is bound to this token, so cancelling it stops those steps from
        /// running.
        /// </summary>
        private readonly CancellationToken _token;
        private readonly ObjectUriReroute _reroute;
        private readonly CommsInterfaceHost _host;
        private readonly DisposableLock _lock;
        private readonly ClientRequests _requests;
        private ClientConnections _connections;
        private IDisposable _servicePoll;
        private string[] _filePaths;
        private IClientAuditor _auditor;

        /// <summary>
        /// Gets the standard port for clients.
        /// </summary>
        public int Port { get; } = 32002;

        /// <summary>
        /// Initializes a new instance of the <see cref="Client"/> class.
        /// </summary>
        /// <param name="uri">The URI.</param>
        /// <param name="name">The name.</param>
        /// <param name="isDemo">if set to <c>true</c> for demo purposes.</param>
        /// <param name="isConfiguration">Set to <c>true</c> for configuration clients.</param>
        /// <param name="token">The cancellation token.</param>
        public Client(string uri, string name, bool isDemo, bool isConfiguration, CancellationToken token)
        {
            Uri = uri;
            Name = name;
            _token = token;
            // Device URIs are rewritten by this reroute in both directions: ToNetwork on the way
            // out to ClientComms, ToLocal for audits and for failure responses handed back to
            // callers.
            _reroute = new ObjectUriReroute(ObjectUri.Create(Uri));
            _requests = new ClientRequests();
            // The host shares the same request queue, so responses and errors it receives can be
            // matched by transaction id to the tasks created in RequestAsync.
            _host = new CommsInterfaceHost(_reroute, _requests);
            ClientComms = new ClientComms(_host, isDemo, isConfiguration);
            // All calls into ClientComms go through this lock, including the periodic Service
            // poll, so the comms object is never touched by two threads at once.
            _lock = new DisposableLock(ClientComms);
        }

        /// <summary>
        /// Occurs when connected.
        /// </summary>
        public event EventHandler Connected;

        /// <summary>
        /// Occurs when device properties have been received.
        /// </summary>
        public event EventHandler<DeviceProperties> DevicePropertiesReceived
        {
            add => _host.DevicePropertiesReceived += value;
            remove => _host.DevicePropertiesReceived -= value;
        }

        /// <summary>
        /// Occurs when the server requests this client to import URIs from the file system.
        /// </summary>
        public event EventHandler<ObjectUri> ConfigurationImportRequested
        {
            add => _host.ImportRequestRecieved += value;
            remove => _host.ImportRequestRecieved -= value;
        }

        /// <summary>
        /// Occurs when a signal has been changed.
        /// </summary>
        public event EventHandler<SignalEventArgs> SignalChanged
        {
            add => _host.SignalChanged += value;
            remove => _host.SignalChanged -= value;
        }

        /// <summary>
        /// Gets the client side communications.
        /// </summary>
        public ClientComms ClientComms { get; }

        /// <summary>
        /// Gets the client source to which this connection is associated.
        /// </summary>
        public ObjectUri Uri { get; }

        /// <summary>
        /// Gets the name of the device.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Sets the client properties.
        /// </summary>
        /// <param name="properties">The properties.</param>
        public void SetProperties(IClientProperties properties)
        {
            _host.ClientProperties = properties;
        }

        /// <summary>
        /// Sets the auditor auditor.
        /// </summary>
        /// <param name="auditor">The auditor.</param>
        public void SetAuditor(IClientAuditor auditor)
        {
            _auditor = auditor;
        }

        /// <summary>
        /// Sets the custom file provider.
        /// </summary>
        /// <param name="fileProvider">The file provider.</param>
        /// <param name="filePaths">The file paths.</param>
        public void SetCustomFileProvider(ICustomFileProvider fileProvider, params string[] filePaths)
        {
            _host.CustomFileProvider = fileProvider;
            _filePaths = filePaths;
        }

        /// <summary>
        /// Connects to the specified connections and configures the specified devices.
        /// </summary>
        /// <param name="connections">The connections.</param>
        /// <param name="servers">The servers.</param>
        /// <returns></returns>
        public Task ConnectAsync(IEnumerable<ObjectUriEndPoint> connections, IEnumerable<ObjectConfiguration> servers)
        {
            // The client describes itself with its own URI, the fixed port and its name, and the
            // given connections become its endpoints.
            var configuration = new ObjectConfiguration(Uri, Port, Name);
            configuration.EndPoints.AddRange(connections);
            // ConnectionChanged is subscribed only here, so connection updates are only routed to
            // server configurations after ConnectAsync has been called.
            _connections = new ClientConnections(this, configuration, servers, _token);
            _host.ConnectionChanged += _connections.OnConnectionUpdate;
            // Service is polled under the lock; the second argument is the poll interval as passed
            // to Poll.Create.
            _servicePoll = Poll.Create(() => _lock.Lock(() => ClientComms.Service()), 15);

            // The continuations run whether or not configuration succeeded, because ContinueWith
            // is used without a continuation option; only the one-second delay and cancellation of
            // the token hold them back.
            return _connections.ConfigureAsync()
                .ContinueWith(t =>
                    Task.Delay(1000, _token)
                        .ContinueWith(delay =>
                            {
                                // Connected is raised only after the client configuration request
                                // has finished and a further second has passed, so subscribers see
                                // a configured client.
                                Connected?.Invoke(this, EventArgs.Empty);
                                // Special blob paths from SetCustomFileProvider are added only
                                // here, so paths set after this point are not added by this
                                // method.
                                _lock.Lock(() => _filePaths?.ForEach(ClientComms.AddSpecialBlobPath));
                            },
                            _token),
                    _token).Unwrap();
        }

        /// <summary>
        /// Adds the connection asynchronously.
        /// </summary>
        /// <param name="endPoint">The end point.</param>
        /// <returns></returns>
        public Task AddConnectionAsync(ObjectUriEndPoint endPoint)
        {
            // Before ConnectAsync there is nothing to add to, so the call completes at once
            // without doing anything.
            return _connections?.AddAsync(endPoint) ?? Task.CompletedTask;
        }

        /// <summary>
        /// Removes a device from the specified parent asynchronously.
        /// </summary>
        /// <param name="uri">The parent.</param>
        /// <returns></returns>
        public Task<Response<CommandResponse>> RemoveDeviceAsync(ObjectUri uri)
        {
            // The audit is recorded before the request is sent, so it is written even when the
            // removal later fails or times out.
            _auditor?.Audit(_reroute.ToLocal(uri), ClientObjectCommandId.RemoveDevice);
            // Removal is sent as a command to the parent, naming the child by its address alone,
            // and the response is tracked against the parent URI.
            return this.RequestAsync<CommandResponse>(uri.Parent, () => ClientComms.SendRemovePassiveRouteCommand(
                _reroute.ToNetwork(uri.Parent),
                ObjectUri.Create(uri.Address)));
        }

        /// <summary>
        /// Sends the command asynchronously.
        /// </summary>
        /// <param name="uri">The destination.</param>
        /// <param name="command">The command.</param>
        /// <returns>The request queue.</returns>
        public Task<Response<CommandResponse>> SendCommandAsync(ObjectUri uri, ObjectCommandId command)
        {
            _auditor?.Audit(_reroute.ToLocal(uri), command);
            // The command is tried as a point command first, then as a plain command, then as a
            // BACnet command; the first conversion that gives a value decides what is sent.
            var objectCommand = ObjectCommandProperties.Get(command);
            var pointCommand = objectCommand?.ToPointCommandEnum();
            if (pointCommand != null)
            {
                return this.RequestAsync<CommandResponse>(uri, () => ClientComms.SendCommand(
                    _reroute.ToNetwork(uri),
                    pointCommand.Value,
                    objectCommand.IsOffNormal));
            }
            else
            {
                var commandEnum = objectCommand?.ToCommandEnum();

                if (commandEnum != null)
                {
                    return this.RequestAsync<CommandResponse>(uri, () => ClientComms.SendCommand(
                        _reroute.ToNetwork(uri),
                        commandEnum.Value));
                }

                var bacnetCommand = objectCommand?.ToBacnetCommandEnum();

                if (bacnetCommand != null)
                {
                    // A remote device restore waits 3 minutes (180000 ms); every other BACnet
                    // command waits 6000 ms.
                    var timeout = (bacnetCommand.Value == BACnetCommandEnum.RemoteDeviceRestore) ? (int)TimeSpan.FromMinutes(3).TotalMilliseconds : 6000;
                    return this.RequestAsync<CommandResponse>(uri, () => ClientComms.SendCommand(
                            _reroute.ToNetwork(uri),
                            bacnetCommand.Value),
                        timeout);
                }
            }

            // A command that maps to none of the three kinds, or is unknown, fails at once with
            // transaction id 0 and is never sent.
            return Task.FromResult(new Response<CommandResponse>(RoutingState.Failed, new RequestBase(0, _reroute.ToLocal(uri))));
        }

        /// <summary>
        /// Gets the information asynchronously.
        /// </summary>
        /// <param name="uri">The destination.</param>
        /// <returns>Returns an information of a single point.</returns>
        public Task<Response<object>> GetInformationAsync(ObjectUri uri)
        {
            return this.RequestAsync<object>(uri, () =>
                ClientComms.RequestInformation(_reroute.ToNetwork(uri)),
                20000);
        }

        /// <summary>
        /// Gets multiple/repeating information asynchronously.
        /// </summary>
        /// <param name="uri">The destination.</param>
        /// <returns>
        /// Returns repeating inputs and outputs that are streaming format
        /// e.g. Log files and Reports.
        /// </returns>
        public Task<Response<MultipleInformation>> GetInformationMultipleAsync(ObjectUri uri)
        {
            return this.RequestAsync<MultipleInformation>(uri, () =>
                ClientComms.RequestMultipleInformation(_reroute.ToNetwork(uri)),
                9000);
        }

        /// <summary>
        /// Sends the database import request asynchronous.
        /// </summary>
        /// <param name="uri">The destination.</param>
        /// <returns>Returns a command response.</returns>
        public Task<Response<CommandResponse>> SendDatabaseImportRequestAsync(ObjectUri uri)
        {
            return this.RequestAsync<CommandResponse>(uri, () =>
                ClientComms.SendDatabaseImportCommand(_reroute.ToNetwork(uri)));
        }

        /// <summary>
        /// Gets the version number of the specified URI asynchronously.
        /// </summary>
        /// <param name="uri">The URI.</param>
        public Task<Response<VersionInfo>> GetVersionAsync(ObjectUri uri)
        {
            return this.RequestAsync<VersionInfo>(uri, () => ClientComms.RequestVersion(_reroute.ToNetwork(uri)), 10000);
        }

        /// <summary>
        /// Gets the local configuration asynchronously.
        /// </summary>
        /// <returns></returns>
        public Task<Response<RouteConfiguration>> GetLocalConfigurationAsync()
        {
            // This targets the client's own URI and is what ClientConnections uses to fill in
            // endpoints whose URI is not known yet.
            return this.RequestAsync<RouteConfiguration>(Uri, () => ClientComms.RequestServerConfiguration(_reroute.ToNetwork(Uri)), 5000);
        }

        /// <summary>
        /// Gets a file from the device asynchronously.
        /// </summary>
        /// <param name="uri">The destination.</param>
        /// <param name="relativeFilePath">The relative file path.</param>
        /// <returns></returns>
        public Task<Response<byte[]>> GetFileAsync(ObjectUri uri, string relativeFilePath)
        {
            var fileUri = uri.AppendFilePath(relativeFilePath);
            // File transfers may take up to 180000 ms, which is 3 minutes, the longest timeout
            // used here.
            return this.RequestAsync<byte[]>(fileUri, () => ClientComms.SendBlobRequest(_reroute.ToNetwork(fileUri)), 180000);
        }

        /// <summary>
        /// Gets the children devices asynchronously.
        /// </summary>
        /// <param name="uri">The destination.</param>
        /// <returns></returns>
        public Task<Response<ObjectListData>> GetChildrenDevicesAsync(ObjectUri uri)
        {
            return this.RequestAsync<ObjectListData>(uri, () => ClientComms.RequestObjectList(_reroute.ToNetwork(uri)), 20000);
        }

        /// <summary>
        /// Configures the device asynchronous.
        /// </summary>
        /// <param name="configuration">The configuration.</param>
        /// <returns>Returns a command response.</returns>
        public Task<Response<CommandResponse>> ConfigureDeviceAsync(ObjectConfiguration configuration)
        {
            // Configuring the client itself is not audited; only configuration of other devices is
            // recorded.
            if (configuration.Uri.Equals(Uri) == false)
            {
                _auditor?.Audit(_reroute.ToLocal(configuration.Uri), ClientObjectCommandId.ServerConfigured);
            }
            return this.RequestAsync<CommandResponse>(configuration.Uri, () =>
            {
                // A configuration with an audio client is sent through the audio call with its SIP
                // devices; any other configuration carries cloud credentials and route endpoints
                // instead.
                if (configuration.AudioClient != null)
                {
                    return ClientComms.AudioSetServerConfiguration(
                        _reroute.ToNetwork(configuration.Uri),
                        configuration.Version,
                        new LocalAddressing()
                        {
                            UriPrefix = ObjectUri.Create(configuration.Uri),
                            Port = configuration.Port,
                            DeviceName = configuration.Name,
                            IPAddress = configuration.AudioClient.ServerIPAddress
                        },
                        configuration.AudioClient.SipDevices.Select(sd => sd.ToSipInfo()).ToArray());
                }
                else
                {
                    return ClientComms.SetServerConfiguration(
                        _reroute.ToNetwork(configuration.Uri),
                        configuration.Version,
                        configuration.CloudUser ?? string.Empty,
                        configuration.CloudPassword ?? string.Empty,
                        new LocalAddressing()
                        {
                            UriPrefix = ObjectUri.Create(configuration.Uri),
                            Port = configuration.Port,
                            DeviceName = configuration.Name,
                        },
                        configuration.EndPoints.Select(c => c.ToRouteInfo()).ToArray());
                }
            },
            30000);
        }

        /// <summary>
        /// Configures the device asynchronous.
        /// </summary>
        /// <param name="uri">The destination.</param>
        /// <param name="information">The information.</param>
        /// <returns>Returns a command response.</returns>
        public Task<Response<CommandResponse>> ConfigureDeviceAsync(ObjectUri uri, Information information)
        {
            return this.RequestAsync<CommandResponse>(uri, () =>
            ClientComms.ChangeInformation(_reroute.ToNetwork(uri), information),
            30000);
        }

        /// <summary>
        /// Configures the device asynchronous.
        /// </summary>
        /// <param name="uri">The destination.</param>
        /// <param name="information">The information.</param>
        /// <returns>Returns multiple new information values for the given destination.</returns>
        public Task<Response<MultipleInformation>> ConfigureDevicesAsync(ObjectUri uri, MultipleInformation information)
        {
            return this.RequestAsync<MultipleInformation>(uri, () =>
                ClientComms.ChangeMultipleInformation(_reroute.ToNetwork(uri), information),
                30000);
        }

        /// <summary>
        /// Sends a signal acknowledgement.
        /// </summary>
        /// <param name="uri">The destination.</param>
        /// <param name="signalType">Type of the signal.</param>
        /// <param name="time">The time.</param>
        /// <param name="signalId">The signal identifier.</param>
        /// <returns>Returns an empty response if successful.</returns>
        public Task<Response<CommandResponse>> SendAckAsync(ObjectUri uri, SignalType signalType, DateTime time, string signalId)
        {
            return this.RequestAsync<CommandResponse>(uri, () =>
                 ClientComms.SendAck(_reroute.ToNetwork(uri), signalType, time, signalId),
                 30000);
        }

        /// <summary>
        /// Add a signal to the client queue. 
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="description">The description.</param>
        /// <param name="id">The identifier.</param>
        /// <param name="isOffnormal">If set to <c>true</c> if offnormal.</param>
        public void AddSignal(SignalType type, string description, string id, bool isOffnormal)
        {
            // The description is sent only for off-normal signals; a signal that returns to normal
            // is sent with an empty description.
            _lock.Lock(() => ClientComms.CreateLocalSignal(string.Empty, ObjectType.App, Name, type, isOffnormal ? description : string.Empty, id, isOffnormal, false));
        }

        /// <summary>
        /// Add a signal to the client queue. 
        /// </summary>
        /// <param name="uri">The URI.</param>
        /// <param name="type">The type.</param>
        /// <param name="description">The description.</param>
        /// <param name="isOffnormal">If set to <c>true</c> if offnormal.</param>
        public void AddDemoSignal(ObjectUri uri, SignalType type, string description, bool isOffnormal)
        {
            // Substring(1) drops the first character of the URI text, so the URI must contain at
            // least one character.
            _lock.Lock(() => ClientComms.DemoSendSignal(uri.ToString().Substring(1), type, description, isOffnormal));
        }

        /// <summary>
        /// Acknowledges the signal locally with the given URI.
        /// </summary>
        /// <param name="uri">The URI.</param>
        /// <param name="type">The signal type.</param>
        /// <param name="id">The identifier.</param>
        public void AcknowledgeSignal(ObjectUri uri, SignalType type, string id)
        {
            _lock.Lock(() => ClientComms.LocalAck(_reroute.ToNetwork(uri), type, id));
        }

        /// <summary>
        /// Locks and invokes the callback on the client side.
        /// </summary>
        /// <param name="action">The action.</param>
        public void Lock(Action action)
        {
            _lock.Lock(action);
        }

        /// <summary>
        /// Removes a signal locally with the given URI.
        /// </summary>
        /// <param name="uri">The source.</param>
        /// <param name="type">The type.</param>
        /// <param name="id">The identifier.</param>
        public void RemoveSignal(ObjectUri uri, SignalType type, string id)
        {
            _lock.Lock(() => ClientComms.Clear(_reroute.ToNetwork(uri), type, id));
        }

        /// <summary>
        /// Clears the demo signals.
        /// </summary>
        public void ClearDemoSignals()
        {
            _lock.Lock(ClientComms.DemoClear);
        }

        /// <summary>
        /// Dispose the connections.
        /// </summary>
        public void Dispose()
        {
            // The requests are disposed first so that pending callers are answered with TimedOut,
            // and later RequestAsync calls fail at once.
            _requests.Dispose();
            _servicePoll?.Dispose();
            _lock.Dispose();
        }

        private Task<Response<T>> RequestAsync<T>(string destination, Func<uint> requestTid, int timeout = 30000)
        {
            // When Lock yields null, for instance after the lock has been disposed, the caller
            // still gets a completed TimedOut response instead of a null task.
            return _lock.Lock(() => _requests.AddAsync<T>(destination, requestTid, timeout)) ?? ClientRequests.GetDefaultAsync<T>(destination);
        }
    }
}
