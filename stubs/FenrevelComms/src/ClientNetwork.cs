// Part of the stand-in for the native RennoVex comms client: the client's view of its network,
// held in process. The client is the device at its own URI prefix (learnt from the configuration
// sent to it; before that any single-level URI names it). Each route of its configuration is a
// device one level below it, connected as soon as it is configured; a configured server's routes
// are devices below the server, and objects written with multiple information are devices below
// the server's root. Signals are kept by URI, signal type and id. Every request is queued and
// answered from Service, never inside the call that sent it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using Fenrevel.Network;
using FenrevelComms;
using PP = FenrevelProtocol;

namespace FenrevelClient
{
    internal sealed unsafe class ClientNetwork
    {
        private const string FileSystem = "/filesystem/";

        /// <summary>
        /// The transaction id of messages that answer no request.
        /// </summary>
        private const int Unsolicited = -1;

        private readonly bool _demoMode;
        private readonly IntPtr[] _callbacks = new IntPtr[Enum.GetValues(typeof(Callback)).Length];
        private readonly Queue<Action> _pending = new Queue<Action>();
        private readonly Device _self = new Device(null, ObjectType.App, null);
        private readonly Dictionary<string, Device> _devices = new Dictionary<string, Device>(StringComparer.Ordinal);
        private readonly Dictionary<string, SignalRecord> _signals = new Dictionary<string, SignalRecord>(StringComparer.Ordinal);
        private readonly List<string> _specialBlobPaths = new List<string>();
        private int _lastTid;

        internal ClientNetwork(bool demoMode)
        {
            _demoMode = demoMode;
        }

        internal void SetCallback(Callback kind, IntPtr function)
        {
            _callbacks[(int)kind] = function;
        }

        /// <summary>
        /// Runs the work queued before this call; work queued by the callbacks waits for the next one.
        /// </summary>
        internal void Service()
        {
            Action[] work;
            lock (_pending)
            {
                work = _pending.ToArray();
                _pending.Clear();
            }
            foreach (var item in work)
            {
                item();
            }
        }

        internal int RequestVersion(string uri)
        {
            return Send(uri, (tid, device) => Reply(Callback.VersionResponse, tid, device.Uri, new PP.Message
            {
                Version = new PP.VersionResponse
                {
                    Major = (uint)Version.Major,
                    Minor = (uint)Version.Minor,
                    Build = (uint)Version.Build,
                    PanelType = TypeName(device.Type),
                    DBVersion = device.Version,
                }
            }));
        }

        /// <summary>
        /// The client answers for itself with its client information, which it first asks of its
        /// owner through the client information callback.
        /// </summary>
        internal int RequestInformation(string uri)
        {
            return Send(uri, (tid, destination, device) =>
            {
                if (device == _self)
                {
                    Reply(Callback.Information, tid, destination, new PP.Message { Client = AskClientInformation() });
                }
                else
                {
                    Reply(Callback.Information, tid, destination, new PP.Message { Information = device?.ToInformation(device.Uri) });
                }
            });
        }

        /// <summary>
        /// The children of the device, each named relative to the root (the first two levels) of the
        /// request's URI.
        /// </summary>
        internal int RequestMultipleInformation(string uri)
        {
            return Send(uri, (tid, destination, device) =>
            {
                var root = Root(destination);
                Reply(Callback.MultipleInformation, tid, destination, device == null
                    ? new PP.Message { Result = (int)PP.MultipleInformationResponse.Failed }
                    : new PP.Message { Result = (int)PP.MultipleInformationResponse.Success, Objects = Children(device.Uri).Select(c => c.ToInformation(c.Uri.Substring(root.Length))).ToList() });
            });
        }

        /// <summary>
        /// The children of the device, each named relative to the device.
        /// </summary>
        internal int RequestObjectList(string uri)
        {
            return Send(uri, (tid, destination, device) => Reply(Callback.ObjectListResponse, tid, destination, device == null
                ? new PP.Message { Result = (int)PP.ObjectListError.NotFound }
                : new PP.Message { Success = true, Objects = Children(device.Uri).Select(c => c.ToInformation(c.Uri.Substring(device.Uri.Length))).ToList() }));
        }

        /// <summary>
        /// A device configured for audio answers with its SIP routes, any other with its addressing
        /// and routes.
        /// </summary>
        internal int RequestServerConfiguration(string uri)
        {
            return Send(uri, (tid, device) =>
            {
                if (device.SipRoutes != null)
                {
                    Reply(Callback.AudioConfigurationResponse, tid, device.Uri, new PP.Message { SipRoutes = device.SipRoutes });
                }
                else
                {
                    Reply(Callback.ConfigurationResponse, tid, device.Uri, new PP.Message { Addressing = device.Addressing, Routes = device.Routes });
                }
            });
        }

        /// <summary>
        /// Configuring the client itself sets its URI prefix and connects its routes; the routes that
        /// come and go are reported as routing states.
        /// </summary>
        internal int SetServerConfiguration(string uri, string version, PP.LocalAddressing addressing, PP.Route[] routes)
        {
            return Send(uri, (tid, device) =>
            {
                if (device == _self)
                {
                    _self.Uri = Join(addressing.UriPrefix);
                }
                device.Version = version;
                device.Name = addressing.DeviceName;
                device.Addressing = addressing;
                device.Routes = routes;
                device.SipRoutes = null;
                Reply(Callback.ConfigurationResponse, tid, device.Uri, new PP.Message());
                ConnectRoutes(device);
            });
        }

        internal int AudioSetServerConfiguration(string uri, string version, PP.LocalAddressing addressing, PP.SipRoute[] sipRoutes)
        {
            return Send(uri, (tid, device) =>
            {
                device.Version = version;
                device.Name = addressing.DeviceName;
                device.Addressing = addressing;
                device.SipRoutes = sipRoutes;
                Reply(Callback.AudioConfigurationResponse, tid, device.Uri, new PP.Message());
            });
        }

        internal int ChangeInformation(string uri, PP.ObjectInformation information)
        {
            return Send(uri, (tid, destination, device) =>
            {
                if (device != null)
                {
                    device.Name = information.Name ?? device.Name;
                    device.Information = information.Body;
                }
                Reply(Callback.CommandResponse, tid, destination, new PP.Message { Answers = PP.Answer.ChangeInformation, Success = device != null });
            });
        }

        /// <summary>
        /// Adds or updates each object below the root (the first two levels) of the request's URI,
        /// and answers with the objects written.
        /// </summary>
        internal int ChangeMultipleInformation(string uri, PP.ObjectInformation[] items)
        {
            return Send(uri, (tid, destination, device) =>
            {
                if (device == null)
                {
                    Reply(Callback.MultipleInformation, tid, destination, new PP.Message { Result = (int)PP.MultipleInformationResponse.Failed });
                    return;
                }
                var root = Root(destination);
                foreach (var item in items)
                {
                    var objectUri = Join(root, item.Uri);
                    if (!_devices.TryGetValue(objectUri, out var target))
                    {
                        _devices.Add(objectUri, target = new Device(objectUri, item.Type, item.Name));
                    }
                    target.Type = item.Type;
                    target.Name = item.Name;
                    target.Information = item.Body;
                }
                Reply(Callback.MultipleInformation, tid, destination, new PP.Message { Result = (int)PP.MultipleInformationResponse.Success, Objects = items.Select(i => _devices[Join(root, i.Uri)].ToInformation(i.Uri)).ToList() });
            });
        }

        /// <summary>
        /// A request for {device}/filesystem/{path}. The client answers a path registered as special
        /// through the special blob callback; no device of the model holds other files.
        /// </summary>
        internal int SendBlobRequest(string uri)
        {
            var index = uri.IndexOf(FileSystem, StringComparison.Ordinal);
            var deviceUri = index < 0 ? uri : uri.Substring(0, index);
            var path = index < 0 ? string.Empty : uri.Substring(index + FileSystem.Length);
            return Send(deviceUri, (tid, destination, device) =>
            {
                var special = device == _self ? _specialBlobPaths.FirstOrDefault(p => SamePath(p, path)) : null;
                var data = special != null ? AskSpecialBlob(special) : null;
                Reply(Callback.BlobResponse, tid, uri, new PP.Message { Success = data != null, Data = data });
            });
        }

        internal void AddSpecialBlobPath(string path)
        {
            _specialBlobPaths.Add(path);
        }

        /// <summary>
        /// Sent to the client itself, the command reaches its database import callback.
        /// </summary>
        internal int SendDatabaseImportCommand(string uri)
        {
            return Send(uri, (tid, destination, device) =>
            {
                if (device == _self)
                {
                    Reply(Callback.DatabaseImportCommand, Unsolicited, _self.Uri ?? destination, new PP.Message());
                }
                CommandReply(tid, destination, device != null);
            });
        }

        /// <summary>
        /// Removes the route (a device address) below the device, with everything below it.
        /// </summary>
        internal int SendRemovePassiveRouteCommand(string uri, string route)
        {
            return Send(uri, (tid, destination, device) =>
            {
                var routeUri = device == null ? null : Join(device.Uri, route);
                var removed = routeUri != null && _devices.ContainsKey(routeUri);
                if (removed)
                {
                    device.Routes = device.Routes.Where(r => Join(device.Uri, r.UriPrefix) != routeUri).ToArray();
                    Remove(routeUri);
                    if (device == _self)
                    {
                        Reply(Callback.RoutingState, Unsolicited, routeUri, new PP.Message { Result = (int)PP.RoutingState.LostConnection });
                    }
                }
                CommandReply(tid, destination, removed);
            });
        }

        internal int SendCommand(string uri, PP.Command command)
        {
            var flag = command == PP.Command.Silence ? ObjectCommandType.SILENCE : command == PP.Command.Reset ? ObjectCommandType.RESET : ObjectCommandType.DRILL;
            return Send(uri, (tid, destination, device) => CommandReply(tid, destination, device != null && Supports(device.Type, flag)));
        }

        /// <summary>
        /// Disable with offNormal set disables the device, without it enables it.
        /// </summary>
        internal int SendPointCommand(string uri, PP.PointCommand command, bool offNormal)
        {
            var flag = offNormal ? ObjectCommandType.DISABLE : ObjectCommandType.ENABLE;
            return Send(uri, (tid, destination, device) => CommandReply(tid, destination, device != null && Supports(device.Type, flag)));
        }

        /// <summary>
        /// The BACnet commands have no command flags in the type table; any object the device holds
        /// takes them.
        /// </summary>
        internal int SendBACnetCommand(string uri, PP.BACnetCommand command)
        {
            return Send(uri, (tid, destination, device) =>
            {
                if (command == PP.BACnetCommand.AddNotify || command == PP.BACnetCommand.RemoveNotify)
                {
                    Reply(Callback.CommandResponse, tid, destination, new PP.Message { Answers = PP.Answer.AddRemoveNotify, Success = device != null });
                }
                else
                {
                    CommandReply(tid, destination, device != null);
                }
            });
        }

        /// <summary>
        /// Acknowledges the signal at the device that raised it; the time must be the signal's.
        /// </summary>
        internal int SendAck(string uri, SignalType type, DateTime time, string id)
        {
            var tid = NextTid();
            Post(() =>
            {
                var signal = _signals.GetValueOrNull(SignalRecord.KeyOf(Join(uri), type, id));
                var acknowledged = signal != null && signal.Time == time;
                if (acknowledged)
                {
                    signal.PanelAck = true;
                    signal.LastUpdate = DateTime.Now;
                    SignalCallback(Callback.SignalUpdate, signal);
                }
                CommandReply(tid, uri, acknowledged);
            });
            return tid;
        }

        /// <summary>
        /// An empty URI names the client itself.
        /// </summary>
        internal void CreateLocalSignal(string uri, ObjectType objectType, string objectName, SignalType type, string signalName, string id, bool offNormal, bool unreliable)
        {
            Post(() => Raise(uri == string.Empty ? _self.Uri ?? string.Empty : Join(uri), objectType, objectName, type, signalName, id, offNormal, unreliable, false));
        }

        /// <summary>
        /// Only in demo mode. The URI is relative to the client; the signal takes the type and name of
        /// the device there, if there is one.
        /// </summary>
        internal void DemoSendSignal(string relativeUri, SignalType type, string signalName, bool offNormal)
        {
            if (_demoMode)
            {
                Post(() =>
                {
                    var uri = Join(_self.Uri, relativeUri);
                    var device = _devices.GetValueOrNull(uri);
                    Raise(uri, device?.Type ?? ObjectType.None, device?.Name ?? uri.Substring(uri.LastIndexOf('/') + 1), type, signalName, string.Empty, offNormal, false, true);
                });
            }
        }

        internal void DemoClear()
        {
            if (_demoMode)
            {
                Post(() => _signals.Values.Where(s => s.Demo).ToList().ForEach(Delete));
            }
        }

        internal void LocalAck(string uri, SignalType type, string id)
        {
            Post(() =>
            {
                var signal = _signals.GetValueOrNull(SignalRecord.KeyOf(Join(uri), type, id));
                if (signal != null)
                {
                    signal.LocalAck = true;
                    signal.LastUpdate = DateTime.Now;
                    SignalCallback(Callback.SignalUpdate, signal);
                }
                SignalResponse(uri, signal != null);
            });
        }

        internal void Clear(string uri, SignalType type, string id)
        {
            Post(() =>
            {
                var signal = _signals.GetValueOrNull(SignalRecord.KeyOf(Join(uri), type, id));
                if (signal != null)
                {
                    Delete(signal);
                }
                SignalResponse(uri, signal != null);
            });
        }

        private static Version Version => typeof(ClientNetwork).Assembly.GetName().Version;

        private void Post(Action work)
        {
            lock (_pending)
            {
                _pending.Enqueue(work);
            }
        }

        private int NextTid()
        {
            return Interlocked.Increment(ref _lastTid);
        }

        /// <summary>
        /// Queues a request to a device that must exist.
        /// </summary>
        private int Send(string uri, Action<int, Device> handle)
        {
            return Send(uri, (tid, destination, device) =>
            {
                if (device != null)
                {
                    handle(tid, device);
                }
                else
                {
                    Reply(Callback.RoutingState, tid, destination, new PP.Message { Result = (int)PP.RoutingState.Failed });
                }
            });
        }

        /// <summary>
        /// Queues a request. It fails with a routing state unless the URI is the client or lies below
        /// one of its connected routes; the handler gets null for an object the device there lacks.
        /// </summary>
        private int Send(string uri, Action<int, string, Device> handle)
        {
            var tid = NextTid();
            var destination = Join(uri);
            Post(() =>
            {
                if (IsSelf(destination))
                {
                    handle(tid, destination, _self);
                }
                else if (IsReachable(destination))
                {
                    handle(tid, destination, _devices.GetValueOrNull(destination));
                }
                else
                {
                    Reply(Callback.RoutingState, tid, destination, new PP.Message { Result = (int)PP.RoutingState.Failed });
                }
            });
            return tid;
        }

        private bool IsSelf(string uri)
        {
            return _self.Uri == null ? uri.LastIndexOf('/') == 0 : uri == _self.Uri;
        }

        private bool IsReachable(string uri)
        {
            if (_self.Uri == null || !uri.StartsWith(_self.Uri + "/", StringComparison.Ordinal))
            {
                return false;
            }
            var next = uri.IndexOf('/', _self.Uri.Length + 1);
            return _devices.ContainsKey(next < 0 ? uri : uri.Substring(0, next));
        }

        /// <summary>
        /// Brings the devices below a device in line with its routes. Routes without a URI prefix
        /// name no device.
        /// </summary>
        private void ConnectRoutes(Device device)
        {
            var wanted = device.Routes.Where(r => Join(r.UriPrefix) != string.Empty)
                                      .GroupBy(r => Join(device.Uri, r.UriPrefix))
                                      .ToDictionary(g => g.Key, g => g.First());
            foreach (var uri in device.RouteUris.Except(wanted.Keys).ToList())
            {
                Remove(uri);
                if (device == _self)
                {
                    Reply(Callback.RoutingState, Unsolicited, uri, new PP.Message { Result = (int)PP.RoutingState.LostConnection });
                }
            }
            foreach (var route in wanted)
            {
                if (_devices.TryGetValue(route.Key, out var existing))
                {
                    existing.Type = route.Value.Type;
                }
                else
                {
                    _devices.Add(route.Key, new Device(route.Key, route.Value.Type, route.Value.UriPrefix.Trim('/')));
                    if (device == _self)
                    {
                        Reply(Callback.RoutingState, Unsolicited, route.Key, new PP.Message { Result = (int)PP.RoutingState.Connected });
                    }
                }
            }
            device.RouteUris = wanted.Keys.ToList();
        }

        private IEnumerable<Device> Children(string uri)
        {
            return _devices.Values.Where(d => d.Uri.LastIndexOf('/') == uri.Length && d.Uri.StartsWith(uri + "/", StringComparison.Ordinal)).OrderBy(d => d.Uri, StringComparer.Ordinal);
        }

        private void Remove(string uri)
        {
            foreach (var key in _devices.Keys.Where(k => k == uri || k.StartsWith(uri + "/", StringComparison.Ordinal)).ToList())
            {
                _devices.Remove(key);
            }
        }

        private void Raise(string uri, ObjectType objectType, string objectName, SignalType type, string signalName, string id, bool offNormal, bool unreliable, bool demo)
        {
            var key = SignalRecord.KeyOf(uri, type, id);
            var now = DateTime.Now;
            if (!_signals.TryGetValue(key, out var signal))
            {
                _signals.Add(key, signal = new SignalRecord { Key = key, Uri = uri, Type = type, Id = id, Time = now, Demo = demo });
            }
            else if (offNormal && !signal.OffNormal)
            {
                // A new off-normal occurrence starts unacknowledged.
                signal.Time = now;
                signal.PanelAck = false;
                signal.LocalAck = false;
            }
            signal.ObjectType = objectType;
            signal.ObjectName = objectName;
            signal.Name = signalName;
            signal.OffNormal = offNormal;
            signal.Unreliable = unreliable;
            signal.LastUpdate = now;
            SignalCallback(Callback.SignalUpdate, signal);
        }

        private void Delete(SignalRecord signal)
        {
            _signals.Remove(signal.Key);
            SignalCallback(Callback.SignalDelete, signal);
        }

        private void SignalResponse(string uri, bool found)
        {
            Reply(Callback.SignalResponse, Unsolicited, uri, new PP.Message { Result = (int)(found ? PP.SignalResponse.Success : PP.SignalResponse.NotFound), Scope = (int)PP.SignalResponseScope.Local });
        }

        private void CommandReply(int tid, string source, bool success)
        {
            Reply(Callback.CommandResponse, tid, source, new PP.Message { Answers = PP.Answer.Command, Result = (int)(success ? PP.CommandResponse.Success : PP.CommandResponse.Failed) });
        }

        private static bool Supports(ObjectType type, ObjectCommandType command)
        {
            var properties = Module.Network.ObjectTypeGetProperties(type);
            return properties != null && (properties->supportedCommands & command) != 0;
        }

        private static string TypeName(ObjectType type)
        {
            var properties = Module.Network.ObjectTypeGetProperties(type);
            return properties != null ? properties->name.ToString() : string.Empty;
        }

        /// <summary>
        /// The first two levels of a URI.
        /// </summary>
        private static string Root(string uri)
        {
            var second = uri.IndexOf('/', uri.IndexOf('/', 1) + 1);
            return uri.IndexOf('/', 1) < 0 || second < 0 ? uri : uri.Substring(0, second);
        }

        /// <summary>
        /// Joins URI parts with single slashes, each part starting with one: ("a", "/b/") gives "/a/b".
        /// No parts give "".
        /// </summary>
        private static string Join(params string[] parts)
        {
            return string.Concat(parts.Where(p => !string.IsNullOrEmpty(p)).Select(p => p.Trim('/')).Where(p => p.Length > 0).Select(p => "/" + p));
        }

        private static bool SamePath(string registered, string requested)
        {
            return string.Equals(registered.Replace('\\', '/').Trim('/'), requested.Trim('/'), StringComparison.OrdinalIgnoreCase);
        }

        private PP.ClientInformation AskClientInformation()
        {
            var name = std.basic_string.From(_self.Name);
            var revision = new std.basic_string();
            var serverClientUri = new std.basic_string();
            var serverClientIP = std.basic_string.From(_self.Addressing?.IPAddress);
            var counts = std.map_int_int.Create();
            try
            {
                var function = _callbacks[(int)Callback.ClientInformationRequest];
                if (function != IntPtr.Zero)
                {
                    ((delegate* unmanaged[Stdcall]<std.basic_string*, std.basic_string*, std.basic_string*, std.basic_string*, std.map_int_int*, void>)function)(&name, &revision, &serverClientUri, &serverClientIP, &counts);
                }
                return new PP.ClientInformation
                {
                    Name = name.ToString(),
                    DatabaseRevision = revision.ToString(),
                    DatabaseServerClientUri = serverClientUri.ToString(),
                    DatabaseServerClientIP = serverClientIP.ToString(),
                    LicenseObjectCount = new Dictionary<int, int>(counts.Tree),
                };
            }
            finally
            {
                name.Destructor();
                revision.Destructor();
                serverClientUri.Destructor();
                serverClientIP.Destructor();
                counts.Destructor();
            }
        }

        /// <summary>
        /// The file's bytes, or null when the owner has none for the path.
        /// </summary>
        private byte[] AskSpecialBlob(string path)
        {
            var function = _callbacks[(int)Callback.SpecialBlobRequest];
            if (function == IntPtr.Zero)
            {
                return null;
            }
            var nativePath = std.basic_string.From(path);
            var data = new std.vector_char_tag();
            try
            {
                var found = ((delegate* unmanaged[Stdcall]<std.basic_string*, std.vector_char_tag*, byte>)function)(&nativePath, &data) != 0;
                return found ? data.ToArray() : null;
            }
            finally
            {
                nativePath.Destructor();
                data.Destructor();
            }
        }

        private void Reply(Callback kind, int tid, string source, PP.Message body)
        {
            var function = _callbacks[(int)kind];
            if (function == IntPtr.Zero)
            {
                return;
            }
            var handle = GCHandle.Alloc(body);
            var message = PP.ProtocolMessage.For(handle);
            var routing = new PP.RoutingInfo { source = std.basic_string.From(source) };
            try
            {
                ((delegate* unmanaged[Stdcall]<int, PP.ProtocolMessage*, PP.RoutingInfo*, void>)function)(tid, &message, &routing);
            }
            finally
            {
                handle.Free();
                routing.source.Destructor();
            }
        }

        private void SignalCallback(Callback kind, SignalRecord signal)
        {
            var function = _callbacks[(int)kind];
            if (function == IntPtr.Zero)
            {
                return;
            }
            var native = signal.ToNative();
            try
            {
                ((delegate* unmanaged[Stdcall]<Signal*, void>)function)(&native);
            }
            finally
            {
                native.uri.Destructor();
                native.objectName.Destructor();
                native.signalId.Destructor();
                native.signalName.Destructor();
                native.key.Destructor();
            }
        }

        private sealed class Device
        {
            internal Device(string uri, ObjectType type, string name)
            {
                Uri = uri;
                Type = type;
                Name = name;
            }

            internal string Uri;
            internal ObjectType Type;
            internal string Name;
            internal byte[] Information;
            internal string Version = string.Empty;
            internal PP.LocalAddressing Addressing;
            internal PP.Route[] Routes = new PP.Route[0];
            internal PP.SipRoute[] SipRoutes;

            /// <summary>
            /// The devices its routes brought in.
            /// </summary>
            internal List<string> RouteUris = new List<string>();

            internal PP.ObjectInformation ToInformation(string uri)
            {
                return new PP.ObjectInformation { Uri = uri, Type = Type, Name = Name, Body = Information };
            }
        }

        private sealed class SignalRecord
        {
            internal string Key;
            internal string Uri;
            internal string ObjectName;
            internal ObjectType ObjectType;
            internal SignalType Type;
            internal string Id;
            internal string Name;
            internal DateTime Time;
            internal DateTime LastUpdate;
            internal bool OffNormal;
            internal bool PanelAck;
            internal bool LocalAck;
            internal bool Unreliable;
            internal bool Demo;

            internal static string KeyOf(string uri, SignalType type, string id)
            {
                return uri + "|" + ((int)type).ToString("X8") + "|" + id;
            }

            internal Signal ToNative()
            {
                return new Signal
                {
                    uri = std.basic_string.From(Uri),
                    objectName = std.basic_string.From(ObjectName),
                    objectType = ObjectType,
                    signalType = Type,
                    signalId = std.basic_string.From(Id),
                    signalName = std.basic_string.From(Name),
                    signalTime = Time.Ticks,
                    lastUpdateTime = LastUpdate.Ticks,
                    offNormal = OffNormal,
                    panelAck = PanelAck,
                    localAck = LocalAck,
                    unreliable = Unreliable,
                    key = std.basic_string.From(Key),
                };
            }
        }
    }

    internal static class DictionaryExtensions
    {
        internal static TValue GetValueOrNull<TKey, TValue>(this Dictionary<TKey, TValue> source, TKey key) where TValue : class
        {
            return source.TryGetValue(key, out var value) ? value : null;
        }
    }
}
