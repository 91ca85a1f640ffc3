// Stands in for the native comms library's type definitions (namespace Fenrevel::Network): the
// object, signal and category enums, the native signal record handed to the signal callbacks, and
// the native type property records. The managed enums of Fenrevel.Network.Native mirror these
// values, since Fenrevel.Comms converts between the two by casting.
namespace Fenrevel.Network
{
    /// <summary>
    /// The top byte is the group: 0x01 system objects, 0x02 Fenrevel devices, 0x03 BACnet objects,
    /// whose low byte is the BACnet object type.
    /// </summary>
    internal enum ObjectType
    {
        None = 0,
        Unspecified = 1,
        Root = 0x01000001,
        App = 0x01000002,
        Command = 0x01000003,
        FenrevelComm = 0x01000004,
        SystemController = 0x01000005,
        VSSServerHandler = 0x01000006,
        ExtinguishingServerHandler = 0x01000007,
        BACnetServerHandler = 0x01000008,
        LiquidControlServerHandler = 0x01000009,
        Panel = 0x02000001,
        Cpi = 0x02000002,
        PN2G = 0x02000003,
        NCP = 0x02000004,
        ExtinguishingController = 0x02000005,
        ACS = 0x02000006,
        MonitorControlModuleMonitor = 0x02000007,
        MonitorControlModuleRelay = 0x02000008,
        SupervisoryControlModule = 0x02000009,
        Switch = 0x0200000A,
        BacnetWhoIs = 0x03000008,
        BacnetNotificationClass = 0x0300000F,
        BACnetDevice = 0x03000108,
        MstpNetwork = 0x03000200,
    }

    [System.Flags]
    internal enum ObjectCommandType
    {
        SILENCE = 0x1,
        RESET = 0x2,
        DRILL = 0x4,
        DISABLE = 0x8,
        ENABLE = 0x10,
    }

    /// <summary>
    /// Category 1 is the normal state.
    /// </summary>
    internal enum SignalCategory
    {
        Normal = 1,
        Alarm = 2,
        Supervisory = 3,
        Trouble = 4,
        Ide = 5,
        Ui = 6,
        Ie = 7,
        Notification = 8,
    }

    /// <summary>
    /// The top byte 0x01 marks the signals a client raises about itself.
    /// </summary>
    internal enum SignalType
    {
        Fire = 1,
        Supervisory = 2,
        Trouble = 3,
        ClientTrouble = 0x01000001,
    }

    /// <summary>
    /// A signal as the native signal store keeps it. Times are DateTime ticks.
    /// </summary>
    internal struct Signal
    {
        internal std.basic_string uri;
        internal std.basic_string objectName;
        internal ObjectType objectType;
        internal SignalType signalType;
        internal std.basic_string signalId;
        internal std.basic_string signalName;
        internal long signalTime;
        internal long lastUpdateTime;
        internal bool offNormal;
        internal bool panelAck;
        internal bool localAck;
        internal bool unreliable;
        internal std.basic_string key;
    }

    internal struct SignalCategoryProperties
    {
        internal SignalCategory category;
        internal std.basic_string name;
        internal uint defaultPriority;
        /// <summary>
        /// 0xAARRGGBB.
        /// </summary>
        internal uint defaultColor;
        internal std.basic_string defaultSound;
    }

    internal struct SignalTypeProperties
    {
        internal SignalType type;
        internal std.basic_string offNormalName;
        internal std.basic_string normalName;
        internal SignalCategory category;
    }

    internal struct ObjectTypeProperties
    {
        internal ObjectType type;
        internal ObjectType baseType;
        internal std.basic_string name;
        internal std.basic_string defaultIcon;
        internal ObjectCommandType supportedCommands;
        internal bool hasChildren;
        internal bool hasProperties;
        internal bool hasPhotoProperties;
        internal bool hasHeatProperties;
        internal bool hasCOProperties;
        internal bool isLicensed;
        internal uint order;
        internal uint internalOrder;
    }
}
