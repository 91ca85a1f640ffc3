/*
 * Builds the settings sent to one device when it connects, and turns the BACnet part into one flat
 * MultipleInformation message. ObjectConfiguration holds the identity, cloud credentials and
 * endpoints, plus an optional AudioClientConfiguration and BacnetConfiguration that are set after
 * construction. Version hashes the identity, credentials, endpoints and audio settings into a
 * string and recomputes it on every read, so changes to these collections show up the next time a
 * step reads it. BacnetConfiguration holds one server extra-information entry and a list of
 * devices, each with its objects. Each of those three kinds converts itself into one
 * MultipleInformationItem, and ToMultipleInformation joins them in order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Fenrevel.Core.App;
using Fenrevel.Network.Native;

namespace Fenrevel.RennoVex.ClientProtocol
{
    /// <summary>
    /// Everything pushed to one device on connect. Version fingerprints this configuration so
    /// unchanged settings are not pushed again.
    /// </summary>
    public sealed class ObjectConfiguration
    {
        /// <summary>
        /// Chains to the full constructor with no cloud user or password, so both stay null;
        /// Version hashes a null credential the same as an empty string.
        /// </summary>
        public ObjectConfiguration(ObjectUri uri, int port, string name) : this(uri, port, name, null, null)
        {
        }

        /// <summary>
        /// Starts empty and is filled by callers after construction; its order feeds Version.
        /// </summary>
        public ICollection<ObjectUriEndPoint> EndPoints { get; } = new List<ObjectUriEndPoint>();

        public ObjectConfiguration(ObjectUri uri, int port, string name, string cloudUser, string cloudPassword)
        {
            Uri = uri;
            Port = port;
            Name = name;
            CloudUser = cloudUser;
            CloudPassword = cloudPassword;
        }

        public ObjectUri Uri
        {
            get;
        }

        public int Port
        {
            get;
        }

        public string Name
        {
            get;
        }

        public string CloudUser
        {
            get;
        }

        public string CloudPassword
        {
            get;
        }

        /// <summary>
        /// Recomputed on every read, so endpoints or SIP devices added after construction change
        /// the value the next configure step compares. Worked case: two configurations that differ
        /// only in CloudUser being null versus "" hash identically, because both are hashed as
        /// string.Empty.
        /// </summary>
        public string Version
        {
            get
            {
                // Compared with the device's reported database version to decide whether to
                // reconfigure. Any field hashed here that changes forces a new push. BACnet
                // settings and endpoint usernames are not part of this hash.
                var hashCode = HashCode.Start;
                hashCode = hashCode.Hash(Uri);
                hashCode = hashCode.Hash(Port);
                hashCode = hashCode.Hash(Name);
                hashCode = hashCode.Hash(CloudUser ?? string.Empty);
                hashCode = hashCode.Hash(CloudPassword ?? string.Empty);

                // Endpoints are hashed in collection order, so the same endpoints in a different
                // order give a different version.
                foreach(var endPoint in EndPoints)
                {
                    hashCode = hashCode.Hash(endPoint.Uri ?? string.Empty);
                    hashCode = hashCode.Hash(endPoint.IPAddress);
                    hashCode = hashCode.Hash(endPoint.Password);
                    hashCode = hashCode.Hash(endPoint.Port);
                    hashCode = hashCode.Hash(endPoint.Type);
                }

                // With no audio client nothing is hashed here. An audio client with no SIP devices
                // still adds its server address, so the two cases are hashed differently.
                if(AudioClient != null)
                {
                    hashCode = hashCode.Hash(AudioClient.ServerIPAddress);

                    // SIP devices are hashed in collection order, like the endpoints. Each
                    // device's DTMF values count toward the version even though ToSipInfo leaves
                    // them out.
                    foreach(var sipDevice in AudioClient.SipDevices)
                    {
                        hashCode = hashCode.Hash(sipDevice.Route ?? string.Empty);
                        hashCode = hashCode.Hash(sipDevice.Name);
                        hashCode = hashCode.Hash(sipDevice.IPAddress);
                        hashCode = hashCode.Hash(sipDevice.DtmfPreamble ?? string.Empty);
                        hashCode = hashCode.Hash(sipDevice.DtmfSecurityCode ?? string.Empty);
                        hashCode = hashCode.Hash(sipDevice.DtmfTrailer ?? string.Empty);
                    }
                }

                // Formatted with the invariant culture so the string matches across machine
                // locales.
                return hashCode.GetHashCode().ToStringInvariant();
            }
        }

        /// <summary>
        /// Not part of Version; ServerConfiguration queues the BACnet steps only when this is set.
        /// </summary>
        public BacnetConfiguration Bacnet
        {
            get;
            set;
        }

        /// <summary>
        /// When set, ServerConfiguration queues the audio step instead of the device step, and its
        /// server address and SIP devices are added to Version.
        /// </summary>
        public AudioClientConfiguration AudioClient
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Holds the audio server address plus the SIP devices configured under it; the list starts
    /// empty and is filled after construction.
    /// </summary>
    public sealed class AudioClientConfiguration
    {
        public ICollection<AudioDeviceConfiguration> SipDevices { get; } = new List<AudioDeviceConfiguration>();

        public AudioClientConfiguration(string serverIPAddress)
        {
            ServerIPAddress = serverIPAddress;
        }

        public string ServerIPAddress
        {
            get;
        }
    }

    public sealed class AudioDeviceConfiguration
    {
        /// <summary>
        /// A null uri leaves Route null, which Version then hashes as an empty string; name is
        /// stored unchanged.
        /// </summary>
        public AudioDeviceConfiguration(string name, ObjectUri uri, string ipAddress, int portNumber)
        {
            Name = name;
            // Only the address part of the URI is kept as the route.
            Route = uri != null ? ObjectUri.Create(uri.Address) : null;
            // The IP address and port are combined into a single SIP address string.
            IPAddress = ipAddress.ToSipIPAddress(portNumber);
        }

        public string Name
        {
            get;
        }

        public string Route
        {
            get;
        }

        public string IPAddress
        {
            get;
        }

        /// <summary>
        /// The three DTMF values can only be set after construction and stay null until then.
        /// </summary>
        public string DtmfTrailer
        {
            get;
            set;
        }

        public string DtmfPreamble
        {
            get;
            set;
        }

        public string DtmfSecurityCode
        {
            get;
            set;
        }

        /// <summary>
        /// The DTMF settings are not copied into the SipInfo.
        /// </summary>
        public Audio.SipInfo ToSipInfo()
        {
            return new Audio.SipInfo
                   {
                       IPAddress = IPAddress,
                       Name = Name,
                       Route = Route
                   };
        }
    }

    /// <summary>
    /// Wraps one BACnet server entry and the devices under it; the device list starts empty, and
    /// callers add devices and their objects after construction.
    /// </summary>
    public sealed class BacnetConfiguration
    {
        public ICollection<BacnetDeviceConfiguration> Devices { get; } = new List<BacnetDeviceConfiguration>();

        /// <summary>
        /// The arguments are passed on in a different order (child URI, name, ipAddress,
        /// instanceNumber, clientPort), so any edit to either parameter list must keep the
        /// positions matched.
        /// </summary>
        public BacnetConfiguration(ObjectUri uri, int instanceNumber, string name, int clientPort, string ipAddress)
        {
            // The server's extra information lives at a fixed child route under the given URI.
            ExtraInformation = new BacnetServerExtraInformationConfiguration(ObjectUri.Create(uri, ObjectUri.ExtraInformationRoute), name, ipAddress, instanceNumber, clientPort);
        }

        public BacnetServerExtraInformationConfiguration ExtraInformation { get; }

        /// <summary>
        /// Builds one flat list: the server's extra information first, then each device followed by
        /// its own objects. Devices and their objects stay adjacent in the list.
        /// </summary>
        public MultipleInformation ToMultipleInformation()
        {
            // Worked case: device A with two objects and device B with none give five items: extra
            // information, A, A's two objects, then B. With no devices the list holds only the
            // extra-information item.
            var list = new List<MultipleInformationItem>();
            list.Add(ExtraInformation.ToMultipleInformationItem());

            foreach(var device in Devices)
            {
                list.Add(device.ToMultipleInformationItem());
                list.AddRange(device.Objects.Select(o => o.ToMultipleInformationItem()));
            }

            return new MultipleInformation
                   {
                       data = list
                   };
        }
    }

    public sealed class BacnetServerExtraInformationConfiguration
    {
        public BacnetServerExtraInformationConfiguration(ObjectUri uri, string name, string ipAddress, int instanceNumber, int clientPort)
        {
            Uri = uri;
            Name = name;
            IPAddress = ipAddress;
            InstanceNumber = instanceNumber;
            ClientPort = clientPort;
        }

        public ObjectUri Uri
        {
            get;
        }

        public string Name
        {
            get;
        }

        public string IPAddress
        {
            get;
        }

        public int InstanceNumber
        {
            get;
        }

        public int ClientPort
        {
            get;
        }

        /// <summary>
        /// Left null unless set, in which case ToAddress sends 0 for the BBMD address; BbmdPort and
        /// BbmdTimeToLive likewise default to 0.
        /// </summary>
        public string BbmdAddress
        {
            get;
            set;
        }

        public int BbmdPort
        {
            get;
            set;
        }

        public int BbmdTimeToLive
        {
            get;
            set;
        }

        /// <summary>
        /// The server's own BACnet settings, sent as its global information. Addresses travel as
        /// their four bytes in network order; no BBMD address gives 0.
        /// </summary>
        public MultipleInformationItem ToMultipleInformationItem()
        {
            // ClientID is the instance number cast to uint, so a negative value wraps (-1 becomes
            // 4294967295); BBMD port and time to live are cast the same way.
            return new MultipleInformationItem
                   {
                       ObjectItem = new ObjectListEntry
                                    {
                                        URI = Uri,
                                        Type = ObjectType.BACnetServerHandler,
                                        Name = Name
                                    },
                       InformationItem = new Information
                                         {
                                             MessageType = InformationType.BACnetGlobal,
                                             BACnetGlobal = new InformationBACnetGlobal
                                                            {
                                                                ClientName = Name,
                                                                ClientID = (uint)InstanceNumber,
                                                                ClientPort = ClientPort,
                                                                ClientAddress = ToAddress(IPAddress),
                                                                BBMDAddress = ToAddress(BbmdAddress),
                                                                BBMDPort = (uint)BbmdPort,
                                                                BBMDTimeToLive = (uint)BbmdTimeToLive
                                                            }
                                         }
                   };
        }

        private static uint ToAddress(string ipAddress)
        {
            return System.Net.IPAddress.TryParse(ipAddress, out var address) ? BitConverter.ToUInt32(address.GetAddressBytes(), 0) : 0;
        }
    }

    public sealed class BacnetDeviceConfiguration
    {
        public ICollection<BacnetObjectConfiguration> Objects { get; } = new List<BacnetObjectConfiguration>();

        /// <summary>
        /// Takes no object type because Type is fixed; callers add the device's objects to Objects
        /// afterwards.
        /// </summary>
        public BacnetDeviceConfiguration(ObjectUri uri, int instanceNumber, string name, string description, int pollDelay)
        {
            InstanceNumber = instanceNumber;
            // Devices are always typed as BACnet WhoIs.
            Type = ObjectType.BacnetWhoIs;
            Name = name;
            Description = description;
            PollDelay = pollDelay;
            Uri = uri;
        }

        public ObjectUri Uri
        {
            get;
        }

        public int InstanceNumber
        {
            get;
        }

        public ObjectType Type
        {
            get;
        }

        public string Name
        {
            get;
        }

        public string Description
        {
            get;
        }

        public int PollDelay
        {
            get;
        }

        public MultipleInformationItem ToMultipleInformationItem()
        {
            // ObjectType keeps only the low eight bits of the enum value, so a value of 0x0105
            // would be sent as 5. Keep-alive and who-is delays are fixed, while PollDelay comes
            // from the constructor and is cast to uint. The remaining flags are the same for every
            // device.
            return new MultipleInformationItem
                   {
                       ObjectItem = new ObjectListEntry
                                    {
                                        URI = Uri,
                                        Type = Type,
                                        Name = Name
                                    },
                       InformationItem = new Information
                                         {
                                             MessageType = InformationType.BACnetDevice,
                                             BACnetObject = new InformationBACnetObject
                                                            {
                                                                ObjectName = Name,
                                                                ObjectType = (uint)Type & 0xff,
                                                                ObjectInstance = (uint)InstanceNumber,
                                                                Description = Description,
                                                                Device = new InformationBACnetDevice
                                                                         {
                                                                             KeepAliveDelay = 10000,
                                                                             PollDelay = (uint)PollDelay,
                                                                             WhoIsDelay = 10000,
                                                                             UseGetEventInformation = true,
                                                                             UseObjectListByArrayIndex = false,
                                                                             EventsByNotification = false,
                                                                             UseReadPropertyMultiple = true
                                                                         }
                                                            }
                                         }
                   };
        }
    }

    public sealed class BacnetObjectConfiguration
    {
        /// <summary>
        /// Unlike a device, an object takes its type from the caller, and that type decides in
        /// ToMultipleInformationItem whether notification settings are sent.
        /// </summary>
        public BacnetObjectConfiguration(ObjectUri uri, int instanceNumber, ObjectType type, string name, string description)
        {
            InstanceNumber = instanceNumber;
            Type = type;
            Name = name;
            Description = description;
            Uri = uri;
        }

        public ObjectUri Uri
        {
            get;
        }

        public int InstanceNumber
        {
            get;
        }

        public ObjectType Type
        {
            get;
        }

        public string Name
        {
            get;
        }

        public string Description
        {
            get;
        }

        /// <summary>
        /// Defaults to 0 and is sent for every object type, cast to uint, whether or not the object
        /// is a notification class.
        /// </summary>
        public int NotificationClassInstanceNumber
        {
            get;
            set;
        }

        public bool Confirmed
        {
            get;
            set;
        }

        /// <summary>
        /// UseInstanceNumber and Confirmed take effect only on notification-class objects, where
        /// they become UseObjectID and UseConfirmed.
        /// </summary>
        public bool UseInstanceNumber
        {
            get;
            set;
        }

        /// <summary>
        /// Not sent in this object's item; ServerConfiguration reads it to choose between adding to
        /// and removing from the notify list.
        /// </summary>
        public bool IsSubscribed
        {
            get;
            set;
        }

        public MultipleInformationItem ToMultipleInformationItem()
        {
            InformationBACnetNotificationClass notificationClass = null;

            // Only notification-class objects carry notification settings; every other type is
            // sent as a plain BACnet object.
            if(Type == ObjectType.BacnetNotificationClass)
            {
                // Apart from UseObjectID and UseConfirmed, every value in this block is a fixed
                // constant, so all notification-class objects get the same remaining settings.
                notificationClass = new InformationBACnetNotificationClass
                                    {
                                        AckRequired = true,
                                        UseAddRemoveList = true,
                                        RefreshTime = UInt32.MaxValue,
                                        UseObjectID = UseInstanceNumber,
                                        DOW = 0x7f,
                                        StartTime = 0,
                                        StopTime = 23595999,
                                        UseConfirmed = Confirmed,
                                        ProcessID = 17000
                                    };
            }

            // The message type follows from whether the block above was built. A
            // notification-class object is sent as BACnetNotificatioNClass; every other object is
            // sent as BACnetObject with a null NotificationClass.
            return new MultipleInformationItem
                   {
                       ObjectItem = new ObjectListEntry
                                    {
                                        URI = Uri,
                                        Type = Type,
                                        Name = Name
                                    },
                       InformationItem = new Information
                                         {
                                             MessageType = notificationClass != null ? InformationType.BACnetNotificatioNClass : InformationType.BACnetObject,
                                             BACnetObject = new InformationBACnetObject
                                                            {
                                                                ObjectName = Name,
                                                                ObjectType = (uint)Type & 0xff,
                                                                ObjectInstance = (uint)InstanceNumber,
                                                                Description = Description,
                                                                NotificationClassInstance = (uint)NotificationClassInstanceNumber,
                                                                NotificationClass = notificationClass,
                                                            }
                                         }
                   };
        }
    }
}
