/*
 * Receives callbacks from the native comms layer and turns them into .NET events or into
 * completions of pending requests. Routing, signal, import and device information callbacks raise
 * events. Response callbacks hand their result to the injected request queue under the transaction
 * id that the callback carries. Network URIs in routing, signal and device callbacks and in object
 * lists pass through the shared ObjectUriReroute, so subscribers and request results see local
 * URIs. ClientProperties and CustomFileProvider are optional and are read only when the native
 * side asks for client data or a special blob; either may be left null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fenrevel.Licensing;
using Fenrevel.Network.Native;

namespace Fenrevel.RennoVex.ClientProtocol
{
    internal sealed class  CommsInterfaceHost : CommsInterface
    {
        /// <summary>
        /// Shared mapping between network and local URIs, applied to incoming URIs before they
        /// reach subscribers or the request queue.
        /// </summary>
        private readonly ObjectUriReroute _reroute;
        private readonly IRequestQueue    _requests;

        public CommsInterfaceHost(ObjectUriReroute reroute, IRequestQueue requests)
        {
            _reroute = reroute;
            _requests = requests;
        }

        public event EventHandler<DeviceProperties> DevicePropertiesReceived;
        public event EventHandler<ObjectUri> ImportRequestRecieved;
        public event EventHandler<SignalEventArgs> SignalChanged;
        public event EventHandler<ConnectionEventArgs> ConnectionChanged;

        public IClientProperties ClientProperties
        {
            get;
            set;
        }

        public ICustomFileProvider CustomFileProvider
        {
            get;
            set;
        }

        void CommsInterface.OnRoutingState(uint tid, RoutingState state, string source)
        {
            // Every routing state is first reported to the queue as an error for the transaction.
            // Only a lost or established connection also raises ConnectionChanged, with
            // IsConnected true only for Connected.
            _requests.SetError(tid, state);

            if(state.In(RoutingState.LostConnection, RoutingState.Connected))
            {
                ConnectionChanged?.Invoke(this, new ConnectionEventArgs(_reroute.ToLocal(source), state == RoutingState.Connected));
            }
        }

        void CommsInterface.OnSignalUpdate(Signal s)
        {
            s.Uri = _reroute.ToLocal(s.Uri);
            SignalChanged?.Invoke(this, new SignalEventArgs(s, false));
        }

        void CommsInterface.OnSignalDelete(Signal s)
        {
            s.Uri = _reroute.ToLocal(s.Uri);
            SignalChanged?.Invoke(this, new SignalEventArgs(s, true));
        }

        void CommsInterface.OnDatabaseImportCommand(string source)
        {
            ImportRequestRecieved?.Invoke(this, source);
        }

        void CommsInterface.OnClientInformationRequest(ClientInformation data)
        {
            // Each field is replaced only when ClientProperties is set and that value is non-null,
            // so otherwise the values already in data are kept. License counts are added keyed by
            // the integer value of each key.
            data.Name = ClientProperties?.Name ?? data.Name;
            data.DatabaseServerClientUri = ClientProperties?.ServerClientUri ?? data.DatabaseServerClientUri;
            data.DatabaseServerClientIP = ClientProperties?.ServerClientIPAddress ?? data.DatabaseServerClientIP;
            data.DatabaseRevision = ClientProperties?.DatabaseRevision ?? data.DatabaseRevision;
            ClientProperties?.LicensedDeviceCounts.ForEach(ld => data.LicenseObjectCount.Add((int)ld.Key, ld.Value));
        }

        bool CommsInterface.OnSpecialBlobRequest(string path, List<byte> data)
        {
            // With no provider or no file, nothing is added to data and false is returned.
            var file = CustomFileProvider?.GetFile(path);
            data.AddRange(file ?? Enumerable.Empty<byte>());
            return file != null;
        }

        void CommsInterface.OnConfigurationResponse(uint tid)
        {
            _requests.SetResponse(tid, CommandResponse.Success);
        }

        void CommsInterface.OnAudioConfigurationResponse(uint tid)
        {
            _requests.SetResponse(tid, CommandResponse.Success);
        }

        void CommsInterface.OnCommandResponse(uint tid, CommandResponse response)
        {
            _requests.SetResponse(tid, response);
        }

        void CommsInterface.OnAddRemoveNotifyDone(uint tid, bool success)
        {
            _requests.SetResponse(tid, success ? CommandResponse.Success : CommandResponse.Failed);
        }

        void CommsInterface.OnChangeInformationDone(uint tid, bool success)
        {
            _requests.SetResponse(tid, success ? CommandResponse.Success : CommandResponse.Failed);
        }

        void CommsInterface.OnVersionInfo(uint tid, VersionInfo version)
        {
            _requests.SetResponse(tid, version);
        }

        void CommsInterface.OnBlobResponse(uint tid, bool success, byte[] data)
        {
            // A failed blob transfer completes the request with null rather than with the received
            // bytes.
            _requests.SetResponse(tid, success ? data : null);
        }

        void CommsInterface.OnInformation(uint tid, Information data, string sourceRoute)
        {
            if(data != null)
            {
                DevicePropertiesReceived?.Invoke(this, new DeviceProperties(_reroute.ToLocal(sourceRoute), data.Name, data.Type));
            }

            // A tid of uint.MaxValue is not handed to the queue, so such a callback only raises
            // DevicePropertiesReceived.
            if(tid != uint.MaxValue)
            {
                _requests.SetResponse(tid, data);
            }
        }

        void CommsInterface.OnMultipleInformation(uint tid, MultipleInformation data, string sourceRoute)
        {
            // Object item URIs arrive relative to the first two addresses of the source route;
            // each is appended to that root and then made local. Items with a null ObjectItem are
            // skipped, and null data is still passed on as the response.
            var root = ObjectUri.Create(ObjectUri.Create(sourceRoute).Addresses.Take(2).ToArray());

            if (data?.data is {} mis)
            {
                mis.Select(mi => mi.ObjectItem)
                   .Where(o => o != null)
                   .ForEach(o => o.URI = _reroute.ToLocal(root.Append(o.URI)));
            }

            _requests.SetResponse(tid, data);
        }

        void CommsInterface.OnClientInformation(uint tid, ClientInformation data)
        {
            _requests.SetResponse(tid, data);
        }

        void CommsInterface.OnObjectListData(uint tid, ObjectListData data)
        {
            // Object URIs are relative to the URI of the pending request, so without a matching
            // request the list is dropped and no response is set.
            var request = _requests?.GetRequest(tid);

            if (request != null)
            {
                if (data?.ObjectList is {} es)
                {
                    es.ToList().ForEach(o => o.URI = _reroute.ToLocal(request.Uri.Append(o.URI)));
                }

                _requests?.SetResponse(tid, data);
            }
        }

        void CommsInterface.OnConfigurationResponse(uint tid, LocalAddressing addressing, RoutingInfo[] routes)
        {
            _requests.SetResponse(tid, new RouteConfiguration(addressing, routes));
        }

        void CommsInterface.OnAudioConfigurationResponse(uint tid, Audio.SipInfo[] sipRoutes)
        {
            _requests.SetResponse(tid, new AudioRouteConfiguration(sipRoutes));
        }

        void CommsInterface.OnMaintenanceResponse(uint tid, MaintenanceResponseEnum response)
        {
        }

        void CommsInterface.OnSignalResponse(SignalResponseEnum response, SignalResponseScopeEnum scope, string source)
        {
        }
    }
}
