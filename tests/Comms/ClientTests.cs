using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using RennoVexFeatures = Fenrevel.Licensing.RennoVexFeatures;
using Fenrevel.Network.Native;
using Fenrevel.RennoVex.ClientProtocol;
using Xunit;

namespace Fenrevel.Tests.Comms
{
    /// <summary>
    /// One client on the comms stand-in's network, connected once for all the tests of
    /// <see cref="ClientTests"/>: a server (with a BACnet handler and one BACnet device to add), a
    /// panel and a relay. A second client that is never connected sends a request that nothing
    /// services; it is sent first so its wait for the expiry overlaps the server's configuration.
    /// </summary>
    public sealed class ConnectedClient : IDisposable
    {
        /// <summary>
        /// Passed only to the connected client and cancelled in Dispose before that client is
        /// disposed.
        /// </summary>
        readonly CancellationTokenSource _cancel = new CancellationTokenSource();
        /// <summary>
        /// Signal changes that SignalAsync has not yet taken, oldest first; the list itself is the
        /// lock.
        /// </summary>
        readonly List<SignalEventArgs> _signals = new List<SignalEventArgs>();
        /// <summary>
        /// Written with Interlocked and read through Volatile.Read, so test threads read the count
        /// the handler last wrote.
        /// </summary>
        int _connectedCount;

        public ConnectedClient()
        {
            Unconnected = new Client("/Unconnected", "Unconnected", false, false, CancellationToken.None);
            // The start time is taken before the request is sent, so the elapsed time that the
            // timeout test measures is never longer than the real wait.
            UnansweredSent = DateTime.Now;
            Unanswered = Unconnected.GetLocalConfigurationAsync();

            Client = new Client("/RennoVex", "RennoVex", true, false, _cancel.Token);
            Client.SetAuditor(Audits);
            Client.SetProperties(new ClientProperties());
            // This path must match the one FileProvider answers and the one the file test
            // requests.
            Client.SetCustomFileProvider(new FileProvider(), @"Config\link.xml");
            // The handlers are attached before ConnectAsync starts, so no event raised while
            // connecting goes unrecorded.
            Client.Connected += (s, e) => Interlocked.Increment(ref _connectedCount);
            Client.SignalChanged += (s, e) => { lock (_signals) _signals.Add(e); };
            Client.DevicePropertiesReceived += (s, e) => { lock (DeviceProperties) DeviceProperties.Add(e); };
            Client.ConfigurationImportRequested += (s, e) => { lock (ImportRequests) ImportRequests.Add(e); };

            // Server number 1 is later reached as "/#Server 1", the prefix that the connect test
            // expects in the routes and the BACnet URIs.
            Server = new ObjectConfiguration(ObjectUri.FromServerNumber(1), 32001, "Server 1");
            Server.EndPoints.Add(new ObjectUriEndPoint("/BACnet", ObjectType.BACnetServerHandler, 47808, "127.0.0.1"));
            Server.Bacnet = new BacnetConfiguration("/BACnet", 1000, "RennoVex", 47809, "127.0.0.1");
            var device = new BacnetDeviceConfiguration("/BACnet/Device 100", 100, "AHU 1", "Air handler", 5000);
            // Group 0x03 is BACnet, whose low byte is the BACnet object type: 0 is an analog input.
            device.Objects.Add(new BacnetObjectConfiguration("/BACnet/Device 100/AI 1", 1, (ObjectType)0x03000000, "Supply temperature", "Supply air"));
            Server.Bacnet.Devices.Add(device);

            // The task is stored rather than awaited, so the constructor returns while connecting
            // runs. The server, panel and relay each use their own loopback address on the same
            // port.
            Connecting = Client.ConnectAsync(new[]
            {
                new ObjectUriEndPoint(ObjectUri.FromServerNumber(1), ObjectType.SystemController, 32001, "127.0.0.1"),
                new ObjectUriEndPoint("/Panel A", ObjectType.PN2G, 32001, "127.0.0.2"),
                new ObjectUriEndPoint("/Relay 1", ObjectType.Switch, 32001, "127.0.0.3"),
            }, new[] { Server });
        }

        public Client Client { get; }

        public ObjectConfiguration Server { get; }

        public Task Connecting { get; }

        public int ConnectedCount => Volatile.Read(ref _connectedCount);

        public Auditor Audits { get; } = new Auditor();

        public List<DeviceProperties> DeviceProperties { get; } = new List<DeviceProperties>();

        public List<ObjectUri> ImportRequests { get; } = new List<ObjectUri>();

        public Client Unconnected { get; }

        public DateTime UnansweredSent { get; }

        public Task<Response<RouteConfiguration>> Unanswered { get; }

        /// <summary>
        /// Awaiting Connecting passes a connect failure on to every test that uses the client.
        /// </summary>
        public async Task<Client> ConnectedAsync()
        {
            await Connecting;
            return Client;
        }

        /// <summary>
        /// Takes the first signal change that matches, waiting up to five seconds for it.
        /// </summary>
        public async Task<SignalEventArgs> SignalAsync(Func<SignalEventArgs, bool> match)
        {
            // 100 tries with 50 ms delays give the five seconds (100 × 50 ms = 5000 ms). The lock
            // is held only while searching and not during the delay, so the SignalChanged handler
            // can add changes between tries.
            for (var i = 0; i < 100; i++)
            {
                lock (_signals)
                {
                    var found = _signals.FirstOrDefault(match);
                    if (found != null)
                    {
                        // FirstOrDefault picks the oldest match. For "/Panel A", for example, the
                        // raise, the acknowledgement and the deletion are taken by three separate
                        // calls in that order.
                        _signals.Remove(found);
                        return found;
                    }
                }
                await Task.Delay(50);
            }
            throw new TimeoutException("No such signal change.");
        }

        public void Dispose()
        {
            // Disposes Unconnected even though the timeout test has already disposed it.
            _cancel.Cancel();
            Client.Dispose();
            Unconnected.Dispose();
        }

        /// <summary>
        /// Records client and object command audits for the assertions; signal audits are ignored.
        /// Each Add is locked, and the tests read the lists after awaiting the calls that cause the
        /// audits.
        /// </summary>
        public sealed class Auditor : IClientAuditor
        {
            public List<(string, ClientObjectCommandId)> Clients { get; } = new List<(string, ClientObjectCommandId)>();

            public List<(string, ObjectCommandId)> Commands { get; } = new List<(string, ObjectCommandId)>();

            public void Audit(ObjectUri uri, ClientObjectCommandId command)
            {
                lock (Clients) Clients.Add((uri, command));
            }

            public void Audit(Signal signal, ClientSignalCommandId command)
            {
            }

            public void Audit(ObjectUri uri, ObjectCommandId command)
            {
                lock (Commands) Commands.Add((uri, command));
            }
        }

        /// <summary>
        /// The connect and information tests read these values back: the name, revision "7", server
        /// client URI and IP address.
        /// </summary>
        sealed class ClientProperties : IClientProperties
        {
            public string Name => "RennoVex Link";
            public ObjectUri ServerClientUri => ObjectUri.FromServerNumber(1);
            public string ServerClientIPAddress => "127.0.0.1";
            public string DatabaseRevision => "7";
            public Dictionary<RennoVexFeatures, int> LicensedDeviceCounts { get; } = new Dictionary<RennoVexFeatures, int>();
        }

        public sealed class FileProvider : ICustomFileProvider
        {
            public static byte[] Link { get; } = Encoding.UTF8.GetBytes("<Link />");

            /// <summary>
            /// Any path other than the configured one gets null, which the file test expects as a
            /// successful response with no body.
            /// </summary>
            public IEnumerable<byte> GetFile(string path) => path == @"Config\link.xml" ? Link : null;
        }
    }

    /// <summary>
    /// xUnit creates one ConnectedClient for all the tests here and disposes it after the last one.
    /// </summary>
    public class ClientTests : IClassFixture<ConnectedClient>
    {
        readonly ConnectedClient _network;

        public ClientTests(ConnectedClient network)
        {
            _network = network;
        }

        [Fact]
        public async Task ConnectConfiguresTheClientThenEachServer()
        {
            await _network.Connecting;
            // Connected must have been raised exactly once for the single ConnectAsync call.
            Assert.Equal(1, _network.ConnectedCount);
            var client = _network.Client;

            var local = (await client.GetLocalConfigurationAsync()).Body;
            Assert.Equal(("/RennoVex", "RennoVex", 32002), (local.Addressing.UriPrefix, local.Addressing.DeviceName, local.Addressing.Port));
            Assert.Equal(new[] { "/#Server 1", "/Panel A", "/Relay 1" }, local.Routes.Select(r => r.UriPrefix));

            // The server's version is read, the server is configured (then an 8 s pause) and its
            // BACnet objects are added.
            ObjectListEntry[] bacnet = null;
            // Polls for up to 80 × 250 ms = 20 s and stops once the list is non-empty, which
            // allows for the 8 s pause and for a reply whose Body is null.
            for (var i = 0; i < 80 && !(bacnet?.Length > 0); i++)
            {
                await Task.Delay(250);
                bacnet = (await client.GetChildrenDevicesAsync("/#Server 1/BACnet")).Body?.ObjectList;
            }
            // The device is listed as BacnetWhoIs, next to an ExtraInformation entry of the
            // handler's type.
            Assert.Equal(new[] { ("/#Server 1/BACnet/Device 100", ObjectType.BacnetWhoIs), ("/#Server 1/BACnet/ExtraInformation", ObjectType.BACnetServerHandler) }, bacnet.Select(o => (o.URI, o.Type)));
            Assert.Equal(new[] { "/#Server 1/BACnet/Device 100/AI 1" }, (await client.GetChildrenDevicesAsync("/#Server 1/BACnet/Device 100")).Body.ObjectList.Select(o => o.URI));
            Assert.Equal(_network.Server.Version, (await client.GetVersionAsync(ObjectUri.FromServerNumber(1))).Body.DBVersionInfo);
            // Exactly one client audit is expected: the server configured once.
            Assert.Equal(new[] { ("/#Server 1", ClientObjectCommandId.ServerConfigured) }, _network.Audits.Clients);
        }

        [Fact]
        public async Task AConnectionAddedBesideEndpointsWithoutAUriIsConfigured()
        {
            // A separate client keeps the shared fixture's routes unchanged.
            using (var client = new Client("/Other", "Other", true, false, CancellationToken.None))
            {
                await client.ConnectAsync(new[] { new ObjectUriEndPoint(null, ObjectType.Switch, 32001, "127.0.0.4") }, new ObjectConfiguration[0]);
                await client.AddConnectionAsync(new ObjectUriEndPoint("/Cloud", ObjectType.FenrevelComm, 32001, "127.0.0.5"));
                Assert.Contains("/Cloud", (await client.GetLocalConfigurationAsync()).Body.Routes.Select(r => (string)r.UriPrefix));
            }
        }

        [Fact]
        public async Task VersionAndInformationComeFromTheDeviceAsked()
        {
            var client = await _network.ConnectedAsync();

            var version = (await client.GetVersionAsync("/Panel A")).Body;
            Assert.Equal(("PN2G", 1u), (version.PanelType, version.Major));

            var panel = Assert.IsType<Information>((await client.GetInformationAsync("/Panel A")).Body);
            Assert.Equal(("Panel A", ObjectType.PN2G), (panel.Name, panel.Type));
            // Reading the panel's information must also have raised DevicePropertiesReceived
            // exactly once for "/Panel A".
            var properties = _network.DeviceProperties.Single(p => p.Uri == "/Panel A");
            Assert.Equal(("Panel A", ObjectType.PN2G), (properties.Name, properties.Type));

            // The client answers for itself with the properties it was given.
            var self = Assert.IsType<ClientInformation>((await client.GetInformationAsync(client.Uri)).Body);
            // The server client URI comes back as "/#Server 1", not as the number the properties
            // hold.
            Assert.Equal(("RennoVex Link", "7", "/#Server 1", "127.0.0.1"), (self.Name, self.DatabaseRevision, self.DatabaseServerClientUri, self.DatabaseServerClientIP));

            // A URI with no route fails in routing and carries no body.
            Assert.Equal(RoutingState.Failed, (await client.GetInformationAsync("/Nowhere")).Error);
        }

        [Fact]
        public async Task CommandsReachTheDevicesThatTakeThemAndAnAckReachesItsSignal()
        {
            var client = await _network.ConnectedAsync();

            Assert.Equal(CommandResponse.Success, (await client.SendCommandAsync("/Panel A", ObjectCommandId.Silence)).Body);
            Assert.Equal(CommandResponse.Success, (await client.SendCommandAsync("/Relay 1", ObjectCommandId.Disable)).Body);
            // The relay accepts Disable but answers Reset with Failed. An unknown command id fails
            // in routing and leaves the transaction id at 0.
            Assert.Equal(CommandResponse.Failed, (await client.SendCommandAsync("/Relay 1", ObjectCommandId.Reset)).Body);
            var unknown = await client.SendCommandAsync("/Panel A", (ObjectCommandId)99);
            Assert.Equal((RoutingState.Failed, 0u), (unknown.Error.Value, unknown.Request.TransactionId));
            Assert.Contains(("/Relay 1", ObjectCommandId.Disable), _network.Audits.Commands);

            client.AddDemoSignal("/Panel A", SignalType.Fire, "Fire alarm", true);
            var raised = (await _network.SignalAsync(e => e.Signal.Uri == "/Panel A")).Signal;
            Assert.Equal(("Panel A", ObjectType.PN2G, "Fire alarm", true, false), (raised.ObjectName, raised.ObjectType, raised.SignalName, raised.OffNormal, raised.PanelAck));

            // An acknowledgement whose time is one second off the signal's time fails. Only the
            // exact time and id succeed, and that success must then surface as a change with
            // PanelAck set.
            Assert.Equal(CommandResponse.Failed, (await client.SendAckAsync("/Panel A", SignalType.Fire, raised.SignalTime.AddSeconds(-1), raised.SignalId)).Body);
            Assert.Equal(CommandResponse.Success, (await client.SendAckAsync("/Panel A", SignalType.Fire, raised.SignalTime, raised.SignalId)).Body);
            Assert.True((await _network.SignalAsync(e => e.Signal.Uri == "/Panel A")).Signal.PanelAck);

            client.ClearDemoSignals();
            // Clearing demo signals is reported as a deletion of the panel's signal.
            Assert.True((await _network.SignalAsync(e => e.Signal.Uri == "/Panel A")).IsDeleted);
        }

        [Fact]
        public async Task ALocalSignalIsRaisedRestoredAcknowledgedAndRemoved()
        {
            var client = await _network.ConnectedAsync();

            client.AddSignal(SignalType.ClientTrouble, "Printer offline", "printer", true);
            var raised = (await _network.SignalAsync(e => e.Signal.SignalId == "printer")).Signal;
            // A local signal belongs to the client itself: its own URI, type App and device name.
            Assert.Equal(("/RennoVex", ObjectType.App, "RennoVex", "Printer offline", true), (raised.Uri, raised.ObjectType, raised.ObjectName, raised.SignalName, raised.OffNormal));

            // A signal back to normal is sent without its description.
            client.AddSignal(SignalType.ClientTrouble, "Printer offline", "printer", false);
            var restored = (await _network.SignalAsync(e => e.Signal.SignalId == "printer")).Signal;
            Assert.Equal((string.Empty, false), (restored.SignalName, restored.OffNormal));

            // An acknowledgement and a removal each produce one further change for the same signal
            // id, taken in order.
            client.AcknowledgeSignal(raised.Uri, SignalType.ClientTrouble, "printer");
            Assert.True((await _network.SignalAsync(e => e.Signal.SignalId == "printer")).Signal.LocalAck);

            client.RemoveSignal(raised.Uri, SignalType.ClientTrouble, "printer");
            Assert.True((await _network.SignalAsync(e => e.Signal.SignalId == "printer")).IsDeleted);
        }

        [Fact]
        public async Task TheClientServesItsOwnFilesAndRaisesImportRequests()
        {
            var client = await _network.ConnectedAsync();

            // Local URIs are relative to the client, so its own files lie below the empty URI.
            Assert.Equal(ConnectedClient.FileProvider.Link, (await client.GetFileAsync(ObjectUri.Create(), @"Config\link.xml")).Body);
            // A file the provider does not have is still a successful response, with a null body.
            var missing = await client.GetFileAsync(ObjectUri.Create(), @"Config\other.xml");
            Assert.True(missing.IsSuccess);
            Assert.Null(missing.Body);

            Assert.Equal(CommandResponse.Success, (await client.SendDatabaseImportRequestAsync(client.Uri)).Body);
            // Single also checks that the import request was raised only once on this fixture.
            Assert.Equal(client.Uri, _network.ImportRequests.Single());
        }

        [Fact]
        public async Task ARequestNoOneAnswersTimesOutAndADisposedClientFailsAtOnce()
        {
            // Unanswered was sent while the fixture was built, so by now it has usually waited
            // most of its time.
            var response = await _network.Unanswered;
            Assert.Equal(RoutingState.TimedOut, response.Error);
            // The request must not expire before 5000 ms have passed since it was sent.
            Assert.True(DateTime.Now - _network.UnansweredSent >= TimeSpan.FromMilliseconds(5000));

            _network.Unconnected.Dispose();
            // After Dispose, a request returns an already-completed task whose error is TimedOut,
            // with no wait.
            var late = _network.Unconnected.GetVersionAsync(_network.Unconnected.Uri);
            Assert.True(late.IsCompleted);
            Assert.Equal(RoutingState.TimedOut, (await late).Error);
        }
    }
}
