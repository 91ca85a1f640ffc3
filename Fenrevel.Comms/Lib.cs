/*
 * Converts between the native client's structures and the managed records the rest of the module
 * uses. Native strings are decoded and encoded as UTF-8. Pointer records from the native property
 * tables become property objects, and protocol messages map field by field to managed records and
 * back. Information bodies pass through XmlSerializer on both sides, so the serializable shape of
 * the Information class is the wire format. The property converters and the LocalAddressing reader
 * turn missing input into null; the other converters expect their input to be present.
 */
namespace Fenrevel
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Windows.Media;
    using System.Xml.Serialization;
    using Fenrevel.Network.Native;
    using PP = FenrevelProtocol;
    using std;
    /// <summary>
    /// The module's global functions: the native library's, which it inherits, and the conversions
    /// between native and managed records. An information record travels in the protocol as its XML
    /// form, which the devices keep and give back as it is.
    /// </summary>
    class Lib
        : FenrevelComms.Module
    {
        public static unsafe string fromNative(basic_string* s)
        {
            // An empty string returns before c_str is read. Otherwise the size, not a terminator,
            // bounds the decode, so embedded zero bytes are kept as characters.
            return s->size() == 0 ? string.Empty : new string(s->c_str(), 0, (int)s->size(), Encoding.UTF8);
        }

        public static unsafe void toNative(string value, basic_string* s)
        {
            // Null encodes as empty. A string such as "é" becomes two bytes, and that byte count
            // is the length passed to assign.
            byte[] bytes = Encoding.UTF8.GetBytes(value ?? string.Empty);
            fixed (byte* first = bytes)
            {
                s->assign((sbyte*)first, (ulong)bytes.Length);
            }
        }

        /// <summary>
        /// The type and category properties are left for the receiver to look up.
        /// </summary>
        public static unsafe Signal fromNative(Fenrevel.Network.Signal* s)
        {
            // The native times are taken as DateTime ticks, so they must count 100-nanosecond
            // intervals from the start of year 1; the resulting Kind is Unspecified.
            return new Signal
            {
                Uri = fromNative(&s->uri),
                ObjectName = fromNative(&s->objectName),
                ObjectType = (ObjectType)s->objectType,
                SignalType = (SignalType)s->signalType,
                SignalId = fromNative(&s->signalId),
                SignalName = fromNative(&s->signalName),
                SignalTime = new DateTime(s->signalTime),
                LastUpdateTime = new DateTime(s->lastUpdateTime),
                OffNormal = s->offNormal,
                PanelAck = s->panelAck,
                LocalAck = s->localAck,
                Unreliable = s->unreliable,
                Key = fromNative(&s->key),
            };
        }

        /// <summary>
        /// Null for a value the native table lacks.
        /// </summary>
        public static unsafe SignalCategoryProperties fromNative(Fenrevel.Network.SignalCategoryProperties* p)
        {
            if (p == null)
            {
                return null;
            }
            // The color is packed as ARGB from the high byte down: 0x80FF0000 gives alpha 128, red
            // 255, green 0 and blue 0.
            uint color = p->defaultColor;
            return new SignalCategoryProperties
            {
                Category = (SignalCategory)p->category,
                Name = fromNative(&p->name),
                DefaultPriority = p->defaultPriority,
                DefaultColor = Color.FromArgb((byte)(color >> 24), (byte)(color >> 16), (byte)(color >> 8), (byte)color),
                DefaultSound = fromNative(&p->defaultSound),
            };
        }

        public static unsafe SignalTypeProperties fromNative(Fenrevel.Network.SignalTypeProperties* p)
        {
            if (p == null)
            {
                return null;
            }
            return new SignalTypeProperties
            {
                Type = (SignalType)p->type,
                OffNormalName = fromNative(&p->offNormalName),
                NormalName = fromNative(&p->normalName),
                Category = (SignalCategory)p->category,
            };
        }

        public static unsafe ObjectTypeProperties fromNative(Fenrevel.Network.ObjectTypeProperties* p)
        {
            if (p == null)
            {
                return null;
            }
            return new ObjectTypeProperties
            {
                Type = (ObjectType)p->type,
                BaseType = (ObjectType)p->baseType,
                Name = fromNative(&p->name),
                DefaultIcon = fromNative(&p->defaultIcon),
                SupportedCommands = (ObjectCommandType)p->supportedCommands,
                HasChildren = p->hasChildren,
                HasProperties = p->hasProperties,
                HasPhotoProperties = p->hasPhotoProperties,
                HasHeatProperties = p->hasHeatProperties,
                HasCOProperties = p->hasCOProperties,
                IsLicensed = p->isLicensed,
                Order = p->order,
                InternalOrder = p->internalOrder,
            };
        }

        public static VersionInfo fromNative(PP.VersionResponse v)
        {
            return new VersionInfo { Major = v.Major, Minor = v.Minor, Build = v.Build, PanelType = v.PanelType, DBVersionInfo = v.DBVersion };
        }

        /// <summary>
        /// The device's type and name override those in the kept record.
        /// </summary>
        public static Information fromNative(PP.ObjectInformation o)
        {
            // A missing body yields a default Information rather than a deserialization attempt on
            // no data.
            Information information = o.Body == null ? new Information() : (Information)new XmlSerializer(typeof(Information)).Deserialize(new MemoryStream(o.Body));
            information.Type = (ObjectType)o.Type;
            information.Name = o.Name;
            return information;
        }

        public static PP.ObjectInformation toNative(string uri, ObjectType type, string name, Information information)
        {
            MemoryStream body = new MemoryStream();
            // The record is serialized into the body, while the separate uri, type and name
            // arguments fill the protocol fields; on the way back, fromNative lets those fields
            // win.
            new XmlSerializer(typeof(Information)).Serialize(body, information);
            return new PP.ObjectInformation { Uri = uri, Type = (Fenrevel.Network.ObjectType)type, Name = name, Body = body.ToArray() };
        }

        public static MultipleInformation fromNative(PP.Message m)
        {
            return new MultipleInformation
            {
                code = (MultipleInformationResponseType)m.Result,
                data = m.Objects?.Select(o => new MultipleInformationItem { ObjectItem = new ObjectListEntry { URI = o.Uri, Type = (ObjectType)o.Type, Name = o.Name }, InformationItem = fromNative(o) }).ToList(),
            };
        }

        public static PP.ObjectInformation[] toNative(MultipleInformation information)
        {
            // data must hold a list here, even an empty one; each item's ObjectItem supplies the
            // URI, type and name.
            return information.data.Select(i => toNative(i.ObjectItem.URI, i.ObjectItem.Type, i.ObjectItem.Name, i.InformationItem)).ToArray();
        }

        public static ClientInformation fromNative(PP.ClientInformation c)
        {
            ClientInformation information = new ClientInformation
            {
                Name = c.Name,
                DatabaseRevision = c.DatabaseRevision,
                DatabaseServerClientUri = c.DatabaseServerClientUri,
                DatabaseServerClientIP = c.DatabaseServerClientIP,
            };
            // Counts are added one by one into the record's own collection instead of taking over
            // the protocol's.
            foreach (var count in c.LicenseObjectCount)
            {
                information.LicenseObjectCount.Add(count.Key, count.Value);
            }
            return information;
        }

        public static LocalAddressing fromNative(PP.LocalAddressing a)
        {
            // A null input gives a null result, as when a configuration reply carries routes but
            // no addressing.
            return a == null ? null : new LocalAddressing { Port = a.Port, UriPrefix = a.UriPrefix, DeviceName = a.DeviceName, IPAddress = a.IPAddress };
        }

        public static PP.LocalAddressing toNative(LocalAddressing a)
        {
            return new PP.LocalAddressing { Port = a.Port, UriPrefix = a.UriPrefix, DeviceName = a.DeviceName, IPAddress = a.IPAddress };
        }

        public static RoutingInfo[] fromNative(PP.Route[] routes)
        {
            // Each route maps field for field, with the type cast by value between the native and
            // managed ObjectType.
            return routes.Select(r => new RoutingInfo { Type = (ObjectType)r.Type, Password = r.Password, Username = r.Username, IPOrNetBIOSName = r.IPOrNetBIOSName, Port = r.Port, UriPrefix = r.UriPrefix, NoOffline = r.NoOffline }).ToArray();
        }

        public static PP.Route[] toNative(RoutingInfo[] routes)
        {
            return routes.Select(r => new PP.Route { Type = (Fenrevel.Network.ObjectType)r.Type, Password = r.Password, Username = r.Username, IPOrNetBIOSName = r.IPOrNetBIOSName, Port = r.Port, UriPrefix = r.UriPrefix, NoOffline = r.NoOffline }).ToArray();
        }

        public static Audio.SipInfo[] fromNative(PP.SipRoute[] routes)
        {
            return routes.Select(r => new Audio.SipInfo { Route = r.Route, Name = r.Name, IPAddress = r.IPAddress }).ToArray();
        }

        public static PP.SipRoute[] toNative(Audio.SipInfo[] routes)
        {
            return routes.Select(r => new PP.SipRoute { Route = r.Route, Name = r.Name, IPAddress = r.IPAddress }).ToArray();
        }
    }
}
