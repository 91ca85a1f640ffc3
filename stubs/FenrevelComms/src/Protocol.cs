// Stands in for the native comms library's protocol messages (namespace FenrevelProtocol). A routed
// callback receives a ProtocolMessage, which points at the reply's content for the length of the
// call, and the RoutingInfo header naming the device the reply comes from. Result codes and command
// numbers have the values of the managed enums in Fenrevel.Network.Native.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace FenrevelProtocol
{
    internal struct ProtocolMessage
    {
        private IntPtr _body;

        internal static ProtocolMessage For(GCHandle body)
        {
            return new ProtocolMessage { _body = GCHandle.ToIntPtr(body) };
        }

        internal Message Body => (Message)GCHandle.FromIntPtr(_body).Target;
    }

    internal struct RoutingInfo
    {
        internal std.basic_string source;
    }

    /// <summary>
    /// A reply. Which members are set depends on the callback it goes to.
    /// </summary>
    internal sealed class Message
    {
        /// <summary>
        /// Routing state, command, maintenance or signal response, object list error or multiple
        /// information code.
        /// </summary>
        internal int Result;

        internal bool Success;

        internal int Scope;

        internal Answer Answers;

        internal VersionResponse Version;

        internal ObjectInformation Information;

        internal ClientInformation Client;

        internal List<ObjectInformation> Objects;

        internal LocalAddressing Addressing;

        internal Route[] Routes;

        internal SipRoute[] SipRoutes;

        internal byte[] Data;
    }

    /// <summary>
    /// The request a command response answers.
    /// </summary>
    internal enum Answer
    {
        Command,
        AddRemoveNotify,
        ChangeInformation,
    }

    internal enum RoutingState
    {
        Connected = 0,
        LostConnection = 1,
        Failed = 2,
    }

    internal enum CommandResponse
    {
        Success = 0,
        Failed = 1,
    }

    internal enum MultipleInformationResponse
    {
        Success = 0,
        Failed = 1,
    }

    internal enum ObjectListError
    {
        NotFound = 1,
    }

    internal enum SignalResponse
    {
        Success = 0,
        NotFound = 1,
    }

    internal enum SignalResponseScope
    {
        Local = 0,
    }

    internal enum Command
    {
        Silence = 0,
        Reset = 1,
        Drill = 2,
    }

    internal enum PointCommand
    {
        Disable = 0,
    }

    internal enum BACnetCommand
    {
        AddNotify = 0,
        RemoveNotify = 1,
        Clear = 2,
        DiscoverDevices = 3,
        DiscoverObjects = 4,
        RemoteDeviceRestore = 5,
    }

    internal sealed class VersionResponse
    {
        internal uint Major;
        internal uint Minor;
        internal uint Build;
        internal string PanelType;
        internal string DBVersion;
    }

    /// <summary>
    /// An object and its information. Body is the information record as its sender encoded it; the
    /// device keeps it as it is and gives it back.
    /// </summary>
    internal sealed class ObjectInformation
    {
        internal string Uri;
        internal Fenrevel.Network.ObjectType Type;
        internal string Name;
        internal byte[] Body;
    }

    internal sealed class ClientInformation
    {
        internal string Name;
        internal string DatabaseRevision;
        internal string DatabaseServerClientUri;
        internal string DatabaseServerClientIP;
        internal Dictionary<int, int> LicenseObjectCount;
    }

    internal sealed class LocalAddressing
    {
        internal int Port;
        internal string UriPrefix;
        internal string DeviceName;
        internal string IPAddress;
    }

    internal sealed class Route
    {
        internal Fenrevel.Network.ObjectType Type;
        internal string Password;
        internal string Username;
        internal string IPOrNetBIOSName;
        internal int Port;
        internal string UriPrefix;
        internal bool NoOffline;
    }

    internal sealed class SipRoute
    {
        internal string Route;
        internal string Name;
        internal string IPAddress;
    }
}
