using System.IO;
using System.Net;
using Fenrevel.Panels.Configuration;
using Fenrevel.Panels.Configuration.PanelFlash;

namespace Fenrevel.Tests
{
    /// <summary>
    /// Panel configuration records and files, as a panel serves them.
    /// </summary>
    static class PanelFiles
    {
        public const string Gen2Application = "PFC4064 V.8.3";

        public static FlashHeader Header(FlashDataType type) => new FlashHeader { DataType = type };

        public static SoftwareAndVersion Software(string application) =>
            new SoftwareAndVersion { Header = Header(FlashDataType.SoftwareAndVersion), ApplicationName = application };

        public static UserProfiles Users(params string[] names)
        {
            var users = new UserProfiles { Header = Header(FlashDataType.UserProfile) };
            users.Init();
            for (int i = 0; i < names.Length; i++)
                users.Profiles[i].Username = names[i];
            return users;
        }

        public static byte[] Write(params PanelConfiguration[] panels)
        {
            var stream = new MemoryStream();
            new PanelConfigurationFileWriter().WriteToStream(stream, new PanelConfigurationFile(panels));
            return stream.ToArray();
        }

        /// <summary>
        /// The name the panel serves its file under for a user code.
        /// </summary>
        public static string FileName(string userCode) => $"{userCode}_{userCode}.Fenrevel_cfg";

        /// <summary>
        /// A record with every table at its full size, as read from a blank flash.
        /// </summary>
        public static T Blank<T>(FlashDataType type) where T : class, IFlashRecord
        {
            var record = new MemoryStream(new byte[1 << 16]).ReadStruct<T>();
            record.GetType().GetProperty("Header")?.SetValue(record, Header(type));
            return record;
        }

        public static uint Address(string ipAddress) => (uint)IPAddress.Parse(ipAddress).Address;

        /// <summary>
        /// A panel as the link imports it: id and name, Ethernet settings with a serial number and
        /// port, and one user allowed to connect remotely.
        /// </summary>
        public static PanelConfiguration Configuration(byte id, string ipAddress, string userCode, params IFlashRecord[] more)
        {
            var options = Blank<SystemOptions>(FlashDataType.SystemOptions);
            options.PanelId = id;
            options.PanelName = "Panel " + id;
            var ethernet = Blank<EthernetId>(FlashDataType.Ethernet);
            ethernet.Options.NetBiosName = "SN" + id;
            ethernet.Options.LocalIpAddress = Address(ipAddress);
            ethernet.PcConnectionPort = 32001;
            var users = Users("remote");
            users.Profiles[0].UserCode = userCode;
            users.Profiles[0].AccessFlags = UserProfileAccessFlags.PcConnect | UserProfileAccessFlags.ALLOWED_FOR_REMOTE2_APPLICATION;
            var records = new IFlashRecord[] { Software(Gen2Application), options, ethernet, users };
            return new PanelConfiguration(System.Linq.Enumerable.Concat(records, more));
        }

        /// <summary>
        /// A network of one building whose panels 1, 2, ... are at the given addresses.
        /// </summary>
        public static NetworkDefinition Networked(params string[] panelAddresses)
        {
            var network = Blank<NetworkDefinition>(FlashDataType.NetworkDefinition);
            network.Buildings[0].BuildingName = "Main";
            network.Buildings[0].Flags = NetworkBuildingFlags.NetworkBuildingInUse;
            for (int i = 0; i < panelAddresses.Length; i++)
            {
                network.Panels[i].Flags = NetworkPanelFlags.NetworkPanelInUse;
                network.Panels[i].BuildingAssignment = 1;
                network.Panels[i].LocalIPCopy = Address(panelAddresses[i]);
            }
            return network;
        }
    }
}
