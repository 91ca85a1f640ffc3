// Stands in for the native RennoVex comms client (Fenrevel::Client::Client). It is kept in namespace
// FenrevelClient rather than Fenrevel.Client, since a Fenrevel.Client namespace would hide the type
// name Client from code under namespace Fenrevel. The client and the devices it reaches are
// modelled in process by ClientNetwork; requests return a transaction id at once and are answered
// through the registered callbacks when Service runs.
using System;
using System.Runtime.InteropServices;
using PP = FenrevelProtocol;

namespace FenrevelClient
{
    /// <summary>
    /// The callbacks a client can register; a zero function pointer removes one.
    /// </summary>
    internal enum Callback
    {
        SignalUpdate,
        SignalDelete,
        SignalResponse,
        CommandResponse,
        VersionResponse,
        RoutingState,
        ConfigurationResponse,
        AudioConfigurationResponse,
        BlobResponse,
        MaintenanceResponse,
        Information,
        MultipleInformation,
        ObjectListResponse,
        DatabaseImportCommand,
        ClientInformationRequest,
        SpecialBlobRequest,
    }

    public unsafe struct Client
    {
        private IntPtr _network;

        internal static Client* @new(ulong size)
        {
            return (Client*)Marshal.AllocHGlobal((IntPtr)(long)size);
        }

        /// <summary>
        /// Demo mode allows the demo signals.
        /// </summary>
        internal static Client* Construct(Client* memory, bool demoMode, bool studioClient)
        {
            memory->_network = GCHandle.ToIntPtr(GCHandle.Alloc(new ClientNetwork(demoMode)));
            return memory;
        }

        internal static void Destructor(Client* client)
        {
            GCHandle.FromIntPtr(client->_network).Free();
            client->_network = IntPtr.Zero;
        }

        internal static void delete(Client* memory, ulong size)
        {
            Marshal.FreeHGlobal((IntPtr)memory);
        }

        private ClientNetwork Network => (ClientNetwork)GCHandle.FromIntPtr(_network).Target;

        internal void SetCallback(Callback kind, IntPtr function) => Network.SetCallback(kind, function);

        internal void Service() => Network.Service();

        internal int RequestVersion(string uri) => Network.RequestVersion(uri);

        internal int RequestInformation(string uri) => Network.RequestInformation(uri);

        internal int RequestMultipleInformation(string uri) => Network.RequestMultipleInformation(uri);

        internal int RequestObjectList(string uri) => Network.RequestObjectList(uri);

        internal int RequestServerConfiguration(string uri) => Network.RequestServerConfiguration(uri);

        internal int SetServerConfiguration(string uri, string version, string cloudUser, string cloudPassword, PP.LocalAddressing addressing, PP.Route[] routes) => Network.SetServerConfiguration(uri, version, addressing, routes);

        internal int AudioSetServerConfiguration(string uri, string version, PP.LocalAddressing addressing, PP.SipRoute[] sipRoutes) => Network.AudioSetServerConfiguration(uri, version, addressing, sipRoutes);

        internal int ChangeInformation(string uri, PP.ObjectInformation information) => Network.ChangeInformation(uri, information);

        internal int ChangeMultipleInformation(string uri, PP.ObjectInformation[] items) => Network.ChangeMultipleInformation(uri, items);

        internal int SendBlobRequest(string uri) => Network.SendBlobRequest(uri);

        internal void AddSpecialBlobPath(string path) => Network.AddSpecialBlobPath(path);

        internal int SendDatabaseImportCommand(string uri) => Network.SendDatabaseImportCommand(uri);

        internal int SendRemovePassiveRouteCommand(string uri, string route) => Network.SendRemovePassiveRouteCommand(uri, route);

        internal int SendCommand(string uri, PP.Command command) => Network.SendCommand(uri, command);

        internal int SendPointCommand(string uri, PP.PointCommand command, bool offNormal) => Network.SendPointCommand(uri, command, offNormal);

        internal int SendBACnetCommand(string uri, PP.BACnetCommand command) => Network.SendBACnetCommand(uri, command);

        internal int SendAck(string uri, Fenrevel.Network.SignalType type, DateTime time, string id) => Network.SendAck(uri, type, time, id);

        internal void CreateLocalSignal(string uri, Fenrevel.Network.ObjectType objectType, string objectName, Fenrevel.Network.SignalType type, string signalName, string id, bool offNormal, bool unreliable) => Network.CreateLocalSignal(uri, objectType, objectName, type, signalName, id, offNormal, unreliable);

        internal void DemoSendSignal(string relativeUri, Fenrevel.Network.SignalType type, string signalName, bool offNormal) => Network.DemoSendSignal(relativeUri, type, signalName, offNormal);

        internal void DemoClear() => Network.DemoClear();

        internal void LocalAck(string uri, Fenrevel.Network.SignalType type, string id) => Network.LocalAck(uri, type, id);

        internal void Clear(string uri, Fenrevel.Network.SignalType type, string id) => Network.Clear(uri, type, id);
    }
}
