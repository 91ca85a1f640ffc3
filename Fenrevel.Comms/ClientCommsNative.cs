/*
 * Binds a native protocol client to a CommsInterface in both directions. Outgoing requests are
 * thin wrappers: they convert managed records with Lib.toNative, call the native client through
 * m_Client and return its transaction id as a uint. Incoming traffic arrives through the delegates
 * Init registers. Each handler reads the protocol message body, converts it with Lib.fromNative
 * and calls one CommsInterface method, choosing the overload by which fields the reply carries.
 * Dest zeroes every callback slot, so it belongs before this object and its delegate fields are
 * dropped.
 */
namespace Fenrevel { namespace Network { namespace Native
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using PP = FenrevelProtocol;
    using std;
    using Callback = FenrevelClient.Callback;

    public partial class ClientComms
    {
        /// <summary>
        /// Creates the callbacks and hands their function pointers to the native client. The
        /// delegates stay in fields so they live as long as the client holds the pointers.
        /// </summary>
        unsafe void Init()
        {
            // Without a native client there is nothing to register with, so no delegates are
            // created either.
            if (m_Client == null)
            {
                return;
            }
            // Each delegate must outlive its registration; a delegate created inline and passed
            // straight to GetFunctionPointerForDelegate could be collected while native code still
            // calls through its pointer.
            onSignalUpdate = new SignalNotification(OnSignalUpdate);
            onSignalDelete = new SignalNotification(OnSignalDelete);
            onSignalResponse = new RoutedMessage(OnSignalResponse);
            onCommandResponse = new RoutedMessage(OnCommandResponse);
            onVersionResponse = new RoutedMessage(OnVersionResponse);
            onRoutingState = new RoutedMessage(OnRoutingState);
            onConfigurationResponse = new RoutedMessage(OnConfigurationResponse);
            onAudioConfigurationResponse = new RoutedMessage(OnAudioConfigurationResponse);
            onBlobResponse = new RoutedMessage(OnBlobResponse);
            onMaintenanceResponse = new RoutedMessage(OnMaintenanceResponse);
            onInformation = new RoutedMessage(OnInformation);
            onMultipleInformation = new RoutedMessage(OnMultipleInformation);
            onObjectListResponse = new RoutedMessage(OnObjectListResponse);
            onDatabaseImportCommand = new RoutedMessage(OnDatabaseImportCommand);
            onClientInformationRequest = new ClientInformationRequest(OnClientInformationRequest);
            onSpecialBlobRequest = new SpecialBlobRequest(OnSpecialBlobRequest);
            m_Client->SetCallback(Callback.SignalUpdate, Marshal.GetFunctionPointerForDelegate(onSignalUpdate));
            m_Client->SetCallback(Callback.SignalDelete, Marshal.GetFunctionPointerForDelegate(onSignalDelete));
            m_Client->SetCallback(Callback.SignalResponse, Marshal.GetFunctionPointerForDelegate(onSignalResponse));
            m_Client->SetCallback(Callback.CommandResponse, Marshal.GetFunctionPointerForDelegate(onCommandResponse));
            m_Client->SetCallback(Callback.VersionResponse, Marshal.GetFunctionPointerForDelegate(onVersionResponse));
            m_Client->SetCallback(Callback.RoutingState, Marshal.GetFunctionPointerForDelegate(onRoutingState));
            m_Client->SetCallback(Callback.ConfigurationResponse, Marshal.GetFunctionPointerForDelegate(onConfigurationResponse));
            m_Client->SetCallback(Callback.AudioConfigurationResponse, Marshal.GetFunctionPointerForDelegate(onAudioConfigurationResponse));
            m_Client->SetCallback(Callback.BlobResponse, Marshal.GetFunctionPointerForDelegate(onBlobResponse));
            m_Client->SetCallback(Callback.MaintenanceResponse, Marshal.GetFunctionPointerForDelegate(onMaintenanceResponse));
            m_Client->SetCallback(Callback.Information, Marshal.GetFunctionPointerForDelegate(onInformation));
            m_Client->SetCallback(Callback.MultipleInformation, Marshal.GetFunctionPointerForDelegate(onMultipleInformation));
            m_Client->SetCallback(Callback.ObjectListResponse, Marshal.GetFunctionPointerForDelegate(onObjectListResponse));
            m_Client->SetCallback(Callback.DatabaseImportCommand, Marshal.GetFunctionPointerForDelegate(onDatabaseImportCommand));
            m_Client->SetCallback(Callback.ClientInformationRequest, Marshal.GetFunctionPointerForDelegate(onClientInformationRequest));
            m_Client->SetCallback(Callback.SpecialBlobRequest, Marshal.GetFunctionPointerForDelegate(onSpecialBlobRequest));
        }

        /// <summary>
        /// Takes every callback back from the native client, so nothing reaches the interface after
        /// it.
        /// </summary>
        unsafe void Dest()
        {
            if (m_Client == null)
            {
                return;
            }
            // Enumerating Callback rather than listing kinds clears every slot the enum defines,
            // whether or not Init registered it.
            foreach (Callback kind in Enum.GetValues(typeof(Callback)))
            {
                m_Client->SetCallback(kind, IntPtr.Zero);
            }
        }

        unsafe void OnSignalResponse(int tid, PP.ProtocolMessage* message, PP.RoutingInfo* route)
        {
            // Result and Scope are cast straight from the protocol values, so the two managed
            // enums have to keep the protocol's numbering.
            PP.Message m = message->Body;
            m_interface.OnSignalResponse((SignalResponseEnum)m.Result, (SignalResponseScopeEnum)m.Scope, Lib.fromNative(&route->source));
        }

        /// <summary>
        /// Command responses also answer notify list changes and information changes.
        /// </summary>
        unsafe void OnCommandResponse(int tid, PP.ProtocolMessage* message, PP.RoutingInfo* route)
        {
            PP.Message m = message->Body;
            // Answers names the kind of request this reply belongs to. The two kinds listed report
            // only a success flag; every other kind reports a CommandResponse cast from Result.
            switch (m.Answers)
            {
                case PP.Answer.AddRemoveNotify:
                    // tid arrives as an int and is reinterpreted as a uint: a tid of -1, for
                    // example, becomes 4294967295, which is uint.MaxValue, the value
                    // CommsInterface treats as answering no request.
                    m_interface.OnAddRemoveNotifyDone((uint)tid, m.Success);
                    break;
                case PP.Answer.ChangeInformation:
                    m_interface.OnChangeInformationDone((uint)tid, m.Success);
                    break;
                default:
                    m_interface.OnCommandResponse((uint)tid, (CommandResponse)m.Result);
                    break;
            }
        }

        unsafe void OnVersionResponse(int tid, PP.ProtocolMessage* message, PP.RoutingInfo* route)
        {
            // Only the Version part of the body is read; the route is ignored.
            m_interface.OnVersionInfo((uint)tid, Lib.fromNative(message->Body.Version));
        }

        unsafe void OnRoutingState(int tid, PP.ProtocolMessage* message, PP.RoutingInfo* route)
        {
            // Result carries the routing state here and is cast unchecked, so any number outside 0
            // to 4 reaches the interface as an unnamed RoutingState value.
            m_interface.OnRoutingState((uint)tid, (RoutingState)message->Body.Result, Lib.fromNative(&route->source));
        }

        /// <summary>
        /// A reply with routes answers a configuration request, one without acknowledges a
        /// configuration sent.
        /// </summary>
        unsafe void OnConfigurationResponse(int tid, PP.ProtocolMessage* message, PP.RoutingInfo* route)
        {
            PP.Message m = message->Body;
            // The null test on Routes alone picks the overload. Addressing is converted even when
            // null, and Lib.fromNative turns that into a null LocalAddressing.
            if (m.Routes != null)
            {
                m_interface.OnConfigurationResponse((uint)tid, Lib.fromNative(m.Addressing), Lib.fromNative(m.Routes));
            }
            else
            {
                m_interface.OnConfigurationResponse((uint)tid);
            }
        }

        unsafe void OnAudioConfigurationResponse(int tid, PP.ProtocolMessage* message, PP.RoutingInfo* route)
        {
            PP.Message m = message->Body;
            // Uses the same split as the general configuration reply: if SipRoutes is present, the
            // overload that carries it is chosen.
            if (m.SipRoutes != null)
            {
                m_interface.OnAudioConfigurationResponse((uint)tid, Lib.fromNative(m.SipRoutes));
            }
            else
            {
                m_interface.OnAudioConfigurationResponse((uint)tid);
            }
        }

        unsafe void OnBlobResponse(int tid, PP.ProtocolMessage* message, PP.RoutingInfo* route)
        {
            PP.Message m = message->Body;
            // Success and Data go to the interface together; Data is not inspected here when
            // Success is false.
            m_interface.OnBlobResponse((uint)tid, m.Success, m.Data);
        }

        unsafe void OnMaintenanceResponse(int tid, PP.ProtocolMessage* message, PP.RoutingInfo* route)
        {
            // MaintenanceResponseEnum names no values, so every Result arrives as a plain number
            // cast to it.
            m_interface.OnMaintenanceResponse((uint)tid, (MaintenanceResponseEnum)message->Body.Result);
        }

        /// <summary>
        /// A client answers an information request with its client information.
        /// </summary>
        unsafe void OnInformation(int tid, PP.ProtocolMessage* message, PP.RoutingInfo* route)
        {
            PP.Message m = message->Body;
            // A Client part takes precedence: when it is present, Information is not read and the
            // route source is not reported.
            if (m.Client != null)
            {
                m_interface.OnClientInformation((uint)tid, Lib.fromNative(m.Client));
            }
            else
            {
                // A null Information stays null rather than becoming an empty record; this is how
                // the interface learns that the device has no such object.
                m_interface.OnInformation((uint)tid, m.Information == null ? null : Lib.fromNative(m.Information), Lib.fromNative(&route->source));
            }
        }

        unsafe void OnMultipleInformation(int tid, PP.ProtocolMessage* message, PP.RoutingInfo* route)
        {
            // The whole body is converted, because both the result code and the object list live
            // in it.
            m_interface.OnMultipleInformation((uint)tid, Lib.fromNative(message->Body), Lib.fromNative(&route->source));
        }

        unsafe void OnObjectListResponse(int tid, PP.ProtocolMessage* message, PP.RoutingInfo* route)
        {
            PP.Message m = message->Body;
            // Error and Code both come from the reply, so a failed list still carries its Result;
            // for example, 1 maps to ObjectListErrorEnum.NotFound.
            ObjectListData data = new ObjectListData();
            data.Error = !m.Success;
            data.Code = (ObjectListErrorEnum)m.Result;
            // With no Objects list, ObjectList stays null rather than becoming an empty array.
            // Each entry keeps only the URI, type and name.
            data.ObjectList = m.Objects?.ConvertAll(o => new ObjectListEntry { URI = o.Uri, Type = (ObjectType)o.Type, Name = o.Name }).ToArray();
            m_interface.OnObjectListData((uint)tid, data);
        }

        unsafe void OnDatabaseImportCommand(int tid, PP.ProtocolMessage* message, PP.RoutingInfo* route)
        {
            // Only the sender's route is passed on; tid and the message body are not read.
            m_interface.OnDatabaseImportCommand(Lib.fromNative(&route->source));
        }

        /// <summary>
        /// The interface fills in the client's information, which goes back into the native
        /// strings and map.
        /// </summary>
        unsafe void OnClientInformationRequest(basic_string* Name, basic_string* DatabaseRevision, basic_string* DatabaseServerClientUri, basic_string* DatabaseServerClientIP, map_int_int* LicenseObjectCount)
        {
            // The fields are filled from the native strings first, so a field the interface leaves
            // alone is written back unchanged.
            ClientInformation data = new ClientInformation();
            data.Name = Lib.fromNative(Name);
            data.DatabaseRevision = Lib.fromNative(DatabaseRevision);
            data.DatabaseServerClientUri = Lib.fromNative(DatabaseServerClientUri);
            data.DatabaseServerClientIP = Lib.fromNative(DatabaseServerClientIP);
            m_interface.OnClientInformationRequest(data);
            // Writing back replaces each native string's content in place; a null field becomes an
            // empty string through Lib.toNative.
            Lib.toNative(data.Name, Name);
            Lib.toNative(data.DatabaseRevision, DatabaseRevision);
            Lib.toNative(data.DatabaseServerClientUri, DatabaseServerClientUri);
            Lib.toNative(data.DatabaseServerClientIP, DatabaseServerClientIP);
            // License counts travel only outward: the native map's existing entries are never read
            // into data, and each pair the interface left in data is inserted into the map.
            foreach (KeyValuePair<int, int> count in data.LicenseObjectCount)
            {
                LicenseObjectCount->insert(count.Key, count.Value);
            }
        }

        /// <summary>
        /// The result returns as one byte (U1) rather than the default four-byte Windows BOOL.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe bool OnSpecialBlobRequest(basic_string* path, vector_char_tag* data)
        {
            List<byte> bytes = new List<byte>();
            bool found = m_interface.OnSpecialBlobRequest(Lib.fromNative(path), bytes);
            // The bytes are assigned to the native vector even when found is false. An empty list
            // pins to a null pointer and is assigned with length 0.
            byte[] array = bytes.ToArray();
            fixed (byte* first = array)
            {
                data->assign((sbyte*)first, (ulong)array.Length);
            }
            return found;
        }

        public unsafe uint RequestVersion(string uri)
        {
            // Each request returns the native transaction id, and the matching reply later reaches
            // the interface with that value as tid.
            return (uint)m_Client->RequestVersion(uri);
        }

        public unsafe uint RequestInformation(string uri)
        {
            return (uint)m_Client->RequestInformation(uri);
        }

        public unsafe uint RequestMultipleInformation(string uri)
        {
            return (uint)m_Client->RequestMultipleInformation(uri);
        }

        public unsafe uint RequestObjectList(string uri)
        {
            return (uint)m_Client->RequestObjectList(uri);
        }

        public unsafe uint RequestServerConfiguration(string uri)
        {
            return (uint)m_Client->RequestServerConfiguration(uri);
        }

        public unsafe uint SetServerConfiguration(string uri, string version, string cloudUser, string cloudPassword, LocalAddressing addressing, RoutingInfo[] routes)
        {
            // Addressing and routes are converted before the call. Unlike on the reply path,
            // addressing must not be null here, because the conversion reads its fields directly.
            return (uint)m_Client->SetServerConfiguration(uri, version, cloudUser, cloudPassword, Lib.toNative(addressing), Lib.toNative(routes));
        }

        public unsafe uint AudioSetServerConfiguration(string uri, string version, LocalAddressing addressing, Audio.SipInfo[] sipRoutes)
        {
            return (uint)m_Client->AudioSetServerConfiguration(uri, version, Lib.toNative(addressing), Lib.toNative(sipRoutes));
        }

        public unsafe uint ChangeInformation(string uri, Information information)
        {
            // The record's own Type and Name become the protocol fields, alongside its XML form as
            // the body.
            return (uint)m_Client->ChangeInformation(uri, Lib.toNative(uri, information.Type, information.Name, information));
        }

        public unsafe uint ChangeMultipleInformation(string uri, MultipleInformation information)
        {
            // Each item becomes one protocol ObjectInformation carrying its own URI, type and
            // name.
            return (uint)m_Client->ChangeMultipleInformation(uri, Lib.toNative(information));
        }

        public unsafe uint SendBlobRequest(string uri)
        {
            return (uint)m_Client->SendBlobRequest(uri);
        }

        /// <summary>
        /// Blob requests for this path are answered through OnSpecialBlobRequest.
        /// </summary>
        public unsafe void AddSpecialBlobPath(string path)
        {
            m_Client->AddSpecialBlobPath(path);
        }

        public unsafe uint SendDatabaseImportCommand(string uri)
        {
            return (uint)m_Client->SendDatabaseImportCommand(uri);
        }

        public unsafe uint SendRemovePassiveRouteCommand(string uri, string route)
        {
            return (uint)m_Client->SendRemovePassiveRouteCommand(uri, route);
        }

        /// <summary>
        /// The three SendCommand overloads reach different native calls depending on the enum type
        /// passed, and each enum is cast by value to the protocol's, so their numbering has to
        /// match.
        /// </summary>
        public unsafe uint SendCommand(string uri, PointCommandEnum command, [MarshalAs(UnmanagedType.U1)] bool offNormal)
        {
            return (uint)m_Client->SendPointCommand(uri, (PP.PointCommand)command, offNormal);
        }

        public unsafe uint SendCommand(string uri, CommandEnum command)
        {
            return (uint)m_Client->SendCommand(uri, (PP.Command)command);
        }

        public unsafe uint SendCommand(string uri, BACnetCommandEnum command)
        {
            return (uint)m_Client->SendBACnetCommand(uri, (PP.BACnetCommand)command);
        }

        /// <summary>
        /// Acknowledges at the device the signal raised at time.
        /// </summary>
        public unsafe uint SendAck(string uri, SignalType signalType, DateTime time, string signalId)
        {
            // The managed SignalType is cast by value to the native one; for example,
            // ClientTrouble stays 0x01000001.
            return (uint)m_Client->SendAck(uri, (Fenrevel.Network.SignalType)signalType, time, signalId);
        }

        /// <summary>
        /// Raises or updates a signal of this client; an empty URI is the client itself.
        /// </summary>
        public unsafe void CreateLocalSignal(string uri, ObjectType objectType, string objectName, SignalType signalType, string signalName, string signalId, [MarshalAs(UnmanagedType.U1)] bool offNormal, [MarshalAs(UnmanagedType.U1)] bool unreliable)
        {
            // Unlike the requests, this returns no transaction id; every enum argument is cast by
            // value.
            m_Client->CreateLocalSignal(uri, (Fenrevel.Network.ObjectType)objectType, objectName, (Fenrevel.Network.SignalType)signalType, signalName, signalId, offNormal, unreliable);
        }

        /// <summary>
        /// Demo mode only; the URI is relative to this client, without a leading separator.
        /// </summary>
        public unsafe void DemoSendSignal(string uri, SignalType signalType, string signalName, [MarshalAs(UnmanagedType.U1)] bool offNormal)
        {
            m_Client->DemoSendSignal(uri, (Fenrevel.Network.SignalType)signalType, signalName, offNormal);
        }

        public unsafe void DemoClear()
        {
            m_Client->DemoClear();
        }

        public unsafe void LocalAck(string uri, SignalType signalType, string signalId)
        {
            // LocalAck and Clear address a signal by URI, type and id, the same three values
            // SendAck uses alongside its time.
            m_Client->LocalAck(uri, (Fenrevel.Network.SignalType)signalType, signalId);
        }

        public unsafe void Clear(string uri, SignalType signalType, string signalId)
        {
            m_Client->Clear(uri, (Fenrevel.Network.SignalType)signalType, signalId);
        }
    }
}}}
