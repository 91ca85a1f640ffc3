namespace Fenrevel { namespace Network { namespace Native
{
    /// <summary>
    /// Object types; the values are those of the native Fenrevel::Network::ObjectType. The top byte
    /// is the group: 0x01 system objects, 0x02 Fenrevel devices, 0x03 BACnet objects, whose low byte
    /// is the BACnet object type. The panel models are second-generation panels (PN2G), the ARC-100
    /// an extinguishing controller.
    /// </summary>
    public enum ObjectType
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
        AFC50 = PN2G,
        AFC100 = PN2G,
        AFC1000 = PN2G,
        IPA60 = PN2G,
        IPA100 = PN2G,
        IPA4000 = PN2G,
        PFC4064 = PN2G,
        ARC100 = ExtinguishingController,
        BacnetWhoIs = 0x03000008,
        BacnetNotificationClass = 0x0300000F,
        BACnetDevice = 0x03000108,
        MstpNetwork = 0x03000200,
    }

    /// <summary>
    /// Signal types; the values are those of the native Fenrevel::Network::SignalType. The top byte
    /// 0x01 marks the signals a client raises about itself.
    /// </summary>
    public enum SignalType
    {
        Fire = 1,
        Supervisory = 2,
        Trouble = 3,
        ClientTrouble = 0x01000001,
    }

    /// <summary>
    /// Signal categories; the values are those of the native Fenrevel::Network::SignalCategory.
    /// Category 1 is the normal state.
    /// </summary>
    public enum SignalCategory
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
    /// The commands an object type supports, as flags.
    /// </summary>
    [System.Flags]
    public enum ObjectCommandType
    {
        SILENCE = 0x1,
        RESET = 0x2,
        DRILL = 0x4,
        DISABLE = 0x8,
        ENABLE = 0x10,
    }

    /// <summary>
    /// How a request was routed; LostConnection and Connected also report a route's connection.
    /// </summary>
    public enum RoutingState
    {
        Connected = 0,
        LostConnection = 1,
        Failed = 2,
        TimedOut = 3,
        DuplicateTid = 4,
    }

    public enum CommandResponse
    {
        Success = 0,
        Failed = 1,
    }

    public enum CommandEnum
    {
        Silence = 0,
        Reset = 1,
        Drill = 2,
    }

    /// <summary>
    /// Sent with an off-normal flag: set it disables, clear it enables.
    /// </summary>
    public enum PointCommandEnum
    {
        Disable = 0,
    }

    public enum BACnetCommandEnum
    {
        AddNotify = 0,
        RemoveNotify = 1,
        Clear = 2,
        DiscoverDevices = 3,
        DiscoverObjects = 4,
        RemoteDeviceRestore = 5,
    }

    /// <summary>
    /// The kind of record an Information carries; None when it carries only the object's type and
    /// name.
    /// </summary>
    public enum InformationType
    {
        None = 0,
        BACnetObject = 1,
        BACnetDevice = 2,
        BACnetNotificatioNClass = 3,
        BACnetGlobal = 4,
    }

    public enum MultipleInformationResponseType
    {
        Success = 0,
        Failed = 1,
    }

    public enum InformationError
    {
        None = 0,
    }

    public enum ObjectListErrorEnum
    {
        NotFound = 1,
    }

    public enum MaintenanceResponseEnum
    {
    }

    public enum SignalResponseEnum
    {
        Success = 0,
        NotFound = 1,
    }

    public enum SignalResponseScopeEnum
    {
        Local = 0,
    }
}}}
