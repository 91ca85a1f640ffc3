/*
 * Managed mirrors of the native network model. Three property classes describe signal categories,
 * signal types and object types, and each has static Get, Size and At members that read a native
 * table and convert the entry with Lib.fromNative. The table classes enumerate those tables
 * through index-based enumerators: MoveNext checks the live native size, and each read of Current
 * converts entry current_ again. StaticData holds one shared instance of each table. The remaining
 * classes are plain records (signals, routing and addressing, object lists, Information and its
 * parts, client information) that carry values to and from the comms interface.
 */
using VeldaFen = Fenrevel.Network.Native;
namespace Fenrevel { namespace Network { namespace Native
{
    using System;
    using System.Runtime;
    using System.Runtime.InteropServices;
    using PP = FenrevelProtocol;
    using System.Collections.Generic;
    using System.Windows.Media;
    /// <summary>
    /// Plain holder for one category entry; Get, Size and At below are how instances are normally
    /// produced from the native table.
    /// </summary>
    public class SignalCategoryProperties
    {
        SignalCategory category_;

        public SignalCategory Category
        {
            get
            {
                return category_;
            }
            set
            {
                category_ = value;
            }
        }

        string name_;

        public string Name
        {
            get
            {
                return name_;
            }
            set
            {
                name_ = value;
            }
        }

        /// <summary>
        /// Starts at 0 until a converted table entry sets it.
        /// </summary>
        uint defaultPriority_ = ((uint)0);

        public uint DefaultPriority
        {
            get
            {
                return defaultPriority_;
            }
            set
            {
                defaultPriority_ = value;
            }
        }

        /// <summary>
        /// System.Windows.Media.Color is a struct, so an unset colour has all four channels at
        /// zero.
        /// </summary>
        Color defaultColor_;

        public Color DefaultColor
        {
            get
            {
                return defaultColor_;
            }
            set
            {
                defaultColor_ = value;
            }
        }

        string defaultSound_;

        public string DefaultSound
        {
            get
            {
                return defaultSound_;
            }
            set
            {
                defaultSound_ = value;
            }
        }

        /// <summary>
        /// Looks up category properties in the native table and converts them to a managed copy on
        /// each call.
        /// </summary>
        public static unsafe SignalCategoryProperties Get(SignalCategory value)
        {
            // The managed enum is cast to the native enum by value, which relies on both enums
            // using the same numbers; a value the native table lacks is handled on the native
            // side.
            return Lib.fromNative(Fenrevel.Lib.Network.SignalCategoryGetProperties(((Fenrevel.Network.SignalCategory)value)));
        }

        /// <summary>
        /// The upper bound for At and for the category enumerator; the native table is read on each
        /// call, not cached.
        /// </summary>
        public static ulong Size()
        {
            return Fenrevel.Lib.Network.SignalType.getCategoryPropertiesTableSize();
        }

        /// <summary>
        /// Index must be below Size(); the bounds check is left to the native table.
        /// </summary>
        public static unsafe SignalCategoryProperties At(ulong index)
        {
            return Lib.fromNative(Fenrevel.Lib.Network.SignalType.categoryPropertiesTableAt(index));
        }

    }

    /// <summary>
    /// One entry of the signal type table: the two state names, plus the category that decides its
    /// colours and category properties.
    /// </summary>
    public class SignalTypeProperties
    {
        SignalType type_;

        public SignalType Type
        {
            get
            {
                return type_;
            }
            set
            {
                type_ = value;
            }
        }

        string offNormalName_;

        public string OffNormalName
        {
            get
            {
                return offNormalName_;
            }
            set
            {
                offNormalName_ = value;
            }
        }

        string normalName_;

        public string NormalName
        {
            get
            {
                return normalName_;
            }
            set
            {
                normalName_ = value;
            }
        }

        /// <summary>
        /// The link into the category table; CategoryProperties and DefaultColor both look up this
        /// value, so changing it changes what they return.
        /// </summary>
        SignalCategory category_;

        public SignalCategory Category
        {
            get
            {
                return category_;
            }
            set
            {
                category_ = value;
            }
        }

        /// <summary>
        /// Recomputed from the native table on every read rather than cached.
        /// </summary>
        public unsafe SignalCategoryProperties CategoryProperties
        {
            get
            {
                return Lib.fromNative(Fenrevel.Lib.Network.SignalCategoryGetProperties(((Fenrevel.Network.SignalCategory)category_)));
            }
        }

        /// <summary>
        /// Picks the name for the current state: the off-normal name when offNormal is true,
        /// otherwise the normal name.
        /// </summary>
        public string Name([MarshalAs(UnmanagedType.U1)] bool offNormal)
        {
            // For example, Name(true) returns offNormalName_ and Name(false) returns normalName_;
            // nothing is looked up natively, so the result is only as current as the fields.
            return offNormal ? offNormalName_ : normalName_;
        }

        /// <summary>
        /// The off-normal colour comes from this type's own category; the normal colour always
        /// comes from category 1, whatever this type's category is.
        /// </summary>
        public unsafe Color DefaultColor([MarshalAs(UnmanagedType.U1)] bool offNormal)
        {
            // Worked case: for a type whose category_ is Alarm (2), DefaultColor(true) converts
            // Alarm's entry and returns its colour, while DefaultColor(false) converts the Normal
            // (1) entry. Each call does a fresh native lookup and conversion.
            return offNormal ? Lib.fromNative(Fenrevel.Lib.Network.SignalCategoryGetProperties(((Fenrevel.Network.SignalCategory)category_))).DefaultColor : Lib.fromNative(Fenrevel.Lib.Network.SignalCategoryGetProperties(Fenrevel.Network.SignalCategory.Normal)).DefaultColor;
        }

        /// <summary>
        /// Same by-value cast as the category Get, here into the native signal type enum.
        /// </summary>
        public static unsafe SignalTypeProperties Get(SignalType value)
        {
            return Lib.fromNative(Fenrevel.Lib.Network.SignalTypeGetProperties(((Fenrevel.Network.SignalType)value)));
        }

        /// <summary>
        /// Bounds At and the type enumerator; comes from the type table, not the category table,
        /// although both are reached through the native SignalType scope.
        /// </summary>
        public static ulong Size()
        {
            return Fenrevel.Lib.Network.SignalType.getTypePropertiesTableSize();
        }

        /// <summary>
        /// Index must be below Size(); each call converts the entry again.
        /// </summary>
        public static unsafe SignalTypeProperties At(ulong index)
        {
            return Lib.fromNative(Fenrevel.Lib.Network.SignalType.typePropertiesTableAt(index));
        }

    }

    /// <summary>
    /// One entry of the object type table: display data, supported commands and the flags that say
    /// which kinds of information an object of this type has.
    /// </summary>
    public class ObjectTypeProperties
    {
        ObjectType type_;

        public ObjectType Type
        {
            get
            {
                return type_;
            }
            set
            {
                type_ = value;
            }
        }

        ObjectType baseType_;

        public ObjectType BaseType
        {
            get
            {
                return baseType_;
            }
            set
            {
                baseType_ = value;
            }
        }

        string name_;

        public string Name
        {
            get
            {
                return name_;
            }
            set
            {
                name_ = value;
            }
        }

        string defaultIcon_;

        public string DefaultIcon
        {
            get
            {
                return defaultIcon_;
            }
            set
            {
                defaultIcon_ = value;
            }
        }

        /// <summary>
        /// A flag set built from ObjectCommandType; unset it is 0, meaning no commands, and for
        /// example SILENCE | RESET is 0x3.
        /// </summary>
        ObjectCommandType supportedCommands_;

        public ObjectCommandType SupportedCommands
        {
            get
            {
                return supportedCommands_;
            }
            set
            {
                supportedCommands_ = value;
            }
        }

        /// <summary>
        /// The capability flags start false; the U1 attributes on the accessors marshal the value
        /// as a single byte when called across the native boundary.
        /// </summary>
        bool hasChildren_ = false;

        public bool HasChildren
        {
            [return: MarshalAsAttribute(UnmanagedType.U1)]
            get
            {
                return hasChildren_;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                hasChildren_ = value;
            }
        }

        bool hasProperties_ = false;

        public bool HasProperties
        {
            [return: MarshalAsAttribute(UnmanagedType.U1)]
            get
            {
                return hasProperties_;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                hasProperties_ = value;
            }
        }

        bool hasPhotoProperties_ = false;

        public bool HasPhotoProperties
        {
            [return: MarshalAsAttribute(UnmanagedType.U1)]
            get
            {
                return hasPhotoProperties_;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                hasPhotoProperties_ = value;
            }
        }

        bool hasHeatProperties_ = false;

        public bool HasHeatProperties
        {
            [return: MarshalAsAttribute(UnmanagedType.U1)]
            get
            {
                return hasHeatProperties_;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                hasHeatProperties_ = value;
            }
        }

        bool hasCOProperties_ = false;

        public bool HasCOProperties
        {
            [return: MarshalAsAttribute(UnmanagedType.U1)]
            get
            {
                return hasCOProperties_;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                hasCOProperties_ = value;
            }
        }

        /// <summary>
        /// No initializer, so it starts false like the other flags.
        /// </summary>
        bool isLicensed_;

        public bool IsLicensed
        {
            [return: MarshalAsAttribute(UnmanagedType.U1)]
            get
            {
                return isLicensed_;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                isLicensed_ = value;
            }
        }

        /// <summary>
        /// Both ordering values start at 0 until the table entry sets them.
        /// </summary>
        uint order_ = ((uint)0);

        public uint Order
        {
            get
            {
                return order_;
            }
            set
            {
                order_ = value;
            }
        }

        uint internalOrder_ = ((uint)0);

        public uint InternalOrder
        {
            get
            {
                return internalOrder_;
            }
            set
            {
                internalOrder_ = value;
            }
        }

        /// <summary>
        /// Aliased enum members share their value, so Get(ObjectType.AFC50) and
        /// Get(ObjectType.PN2G) pass the same number 0x02000003 and return the same entry.
        /// </summary>
        public static unsafe ObjectTypeProperties Get(ObjectType value)
        {
            return Lib.fromNative(Fenrevel.Lib.Network.ObjectTypeGetProperties(((Fenrevel.Network.ObjectType)value)));
        }

        public static ulong Size()
        {
            // Read from the native Object scope; the bound for At and for the object type
            // enumerator.
            return Fenrevel.Lib.Network.Object.getTypePropertiesTableSize();
        }

        /// <summary>
        /// Index must be below Size(); the bounds check is left to the native table.
        /// </summary>
        public static unsafe ObjectTypeProperties At(ulong index)
        {
            return Lib.fromNative(Fenrevel.Lib.Network.Object.typePropertiesTableAt(index));
        }

    }

    /// <summary>
    /// Enumerates the native category table by index; each enumeration starts a fresh enumerator.
    /// </summary>
    public class SignalCategoryPropertiesTableType
        : IEnumerable<SignalCategoryProperties>
    {
        /// <summary>
        /// A new enumerator per call, so two foreach loops over the same table keep separate
        /// positions.
        /// </summary>
        public virtual IEnumerator<SignalCategoryProperties> GetEnumerator()
        {
            return new SignalCategoryPropertiesTableTypeEnumerator();
        }

        /// <summary>
        /// The non-generic route; it returns the same typed enumerator, viewed through IEnumerator.
        /// </summary>
        public virtual System.Collections.IEnumerator EnumerableGetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Forwards through the virtual method, so a subclass that overrides GetEnumerator changes
        /// the non-generic path as well.
        /// </summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.EnumerableGetEnumerator();
        }

    }

    /// <summary>
    /// Same layout as the category table type, backed by the signal type enumerator.
    /// </summary>
    public class SignalTypePropertiesTableType
        : IEnumerable<SignalTypeProperties>
    {
        public virtual IEnumerator<SignalTypeProperties> GetEnumerator()
        {
            // Fresh enumerator each time, starting before the first type entry.
            return new SignalTypePropertiesTableTypeEnumerator();
        }

        public virtual System.Collections.IEnumerator EnumerableGetEnumerator()
        {
            return GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.EnumerableGetEnumerator();
        }

    }

    /// <summary>
    /// Implements only the non-generic IEnumerable, though GetEnumerator returns a typed
    /// enumerator.
    /// </summary>
    public class ObjectTypePropertiesTableType
        : System.Collections.IEnumerable
    {
        /// <summary>
        /// C# foreach binds to this public method by pattern, so foreach still yields typed
        /// ObjectTypeProperties; APIs that need IEnumerable&lt;ObjectTypeProperties&gt; do not
        /// accept this type.
        /// </summary>
        public virtual IEnumerator<ObjectTypeProperties> GetEnumerator()
        {
            return new ObjectTypePropertiesTableEnumerator();
        }

        public virtual System.Collections.IEnumerator EnumerableGetEnumerator()
        {
            return GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.EnumerableGetEnumerator();
        }

    }

    /// <summary>
    /// Shared table views created once per process; they hold no data themselves and read the
    /// native tables on demand.
    /// </summary>
    public class StaticData
    {
        /// <summary>
        /// Static field initializers run once when StaticData is first used; the fields are not
        /// readonly, so assigning one replaces the instance for every reader.
        /// </summary>
        public static SignalCategoryPropertiesTableType SignalCategoryPropertiesTable = new VeldaFen.SignalCategoryPropertiesTableType();

        public static SignalTypePropertiesTableType SignalTypePropertiesTable = new VeldaFen.SignalTypePropertiesTableType();

        public static ObjectTypePropertiesTableType ObjectTypePropertiesTable = new VeldaFen.ObjectTypePropertiesTableType();

    }

    /// <summary>
    /// Managed snapshot of a native signal passed to the update and delete callbacks.
    /// </summary>
    public class Signal
    {
        /// <summary>
        /// Uri, ObjectName and SignalName start empty, while SignalId and Key have no initializer
        /// and start null.
        /// </summary>
        public string Uri = "";

        public string ObjectName = "";

        public ObjectType ObjectType;

        public SignalType SignalType;

        public string SignalId;

        public string SignalName = "";

        /// <summary>
        /// Both times start at DateTime.MinValue until set.
        /// </summary>
        public DateTime SignalTime;

        public DateTime LastUpdateTime;

        /// <summary>
        /// State flags start false; OffNormal is the value to pass to SignalTypeProperties.Name and
        /// DefaultColor.
        /// </summary>
        public bool OffNormal = false;

        public bool PanelAck = false;

        public bool LocalAck = false;

        public bool Unreliable = false;

        public string Key;

        /// <summary>
        /// The three property references start null and hold nothing until assigned.
        /// </summary>
        public ObjectTypeProperties ObjectTypeProperties = null;

        public SignalTypeProperties SignalTypeProperties = null;

        public SignalCategoryProperties SignalCategoryProperties = null;

    }

    /// <summary>
    /// Version numbers start at 0 and the two strings at null.
    /// </summary>
    public class VersionInfo
    {
        public uint Major = ((uint)0);

        public uint Minor = ((uint)0);

        public uint Build = ((uint)0);

        public string PanelType;

        public string DBVersionInfo;

    }

    /// <summary>
    /// Local listening settings; the constructor below fills every field.
    /// </summary>
    public class LocalAddressing
    {
        public int Port;

        public string UriPrefix;

        public string DeviceName;

        public string IPAddress;

        /// <summary>
        /// Port defaults to 32001 and the string fields to empty rather than null.
        /// </summary>
        public LocalAddressing()
        {
            {
                // 32001 is the same default port that RoutingInfo uses.
                Port = 32001;
                // One empty string is assigned to all three fields; strings are immutable, so the
                // sharing has no visible effect.
                string empty = "";
                UriPrefix = empty;
                DeviceName = empty;
                IPAddress = empty;
            }
        }
    }

    /// <summary>
    /// One route's connection settings; the configuration callback receives an array of these with
    /// the local addressing.
    /// </summary>
    public class RoutingInfo
    {
        public ObjectType Type;

        public string Password;

        public string Username;

        public string IPOrNetBIOSName;

        public int Port;

        public string UriPrefix;

        /// <summary>
        /// The only field the constructor leaves to its initializer.
        /// </summary>
        public bool NoOffline = false;

        /// <summary>
        /// Starts unspecified on port 32001 with empty credentials and address; NoOffline stays
        /// false.
        /// </summary>
        public RoutingInfo()
        {
            {
                // Unspecified (1) rather than None (0), so a new route has a type value distinct
                // from the zero default.
                Type = ObjectType.Unspecified;
                string empty = "";
                Password = empty;
                Username = empty;
                IPOrNetBIOSName = empty;
                Port = 32001;
                UriPrefix = empty;
            }
        }
    }

    /// <summary>
    /// One object of a list result: its URI, type and name; all start null or 0.
    /// </summary>
    public class ObjectListEntry
    {
        public string URI;

        public ObjectType Type;

        public string Name;

    }

    /// <summary>
    /// Result of an object list request, passed to OnObjectListData.
    /// </summary>
    public class ObjectListData
    {
        public bool Error;

        /// <summary>
        /// ObjectListErrorEnum names only NotFound (1), so the default 0 matches no named member.
        /// </summary>
        public ObjectListErrorEnum Code;

        /// <summary>
        /// Null until set; a new result holds no list at all rather than an empty one.
        /// </summary>
        public ObjectListEntry[] ObjectList;

        /// <summary>
        /// A new result reports no error; Code and ObjectList are left unset.
        /// </summary>
        public ObjectListData()
        {
            {
                Error = false;
            }
        }
    }

    /// <summary>
    /// Panel record inside Information; Port starts at 0 and the strings at null.
    /// </summary>
    public class InformationPanel
    {
        public string IPAddress;

        public uint Port = ((uint)0);

        public string UserCode;

        public string Version;

    }

    /// <summary>
    /// Module record: an address and a flag word, both starting at 0.
    /// </summary>
    public class InformationModule
    {
        public uint Address = ((uint)0);

        public uint Flags = ((uint)0);

    }

    /// <summary>
    /// Photo detector readings kept as strings, so any numbers arrive already formatted.
    /// </summary>
    public class InformationPointPhoto
    {
        public string Current;

        public string Peak;

        public string DaySensitivity;

        public string NightSensitivity;

        public string Drift;

        public string DriftLimit;

        public string DriftAlert;

        public string NFPACompliant;

    }

    /// <summary>
    /// Heat detector readings, also kept as strings.
    /// </summary>
    public class InformationPointHeat
    {
        public string Current;

        public string Peak;

        public string AlarmSetPoint;

        public string LowSetPoint;

        public string LowPeak;

        public string RORPeak;

    }

    /// <summary>
    /// CO detector readings and timers as strings.
    /// </summary>
    public class InformationPointCO
    {
        public string Current;

        public string Peak;

        public string SeventyPPMTimer;

        public string SeventyPPMPeak;

        public string OneFiftyPPMTimer;

        public string OneFiftyPPMPeak;

        public string FourHundredPPMTimer;

        public string FourHundredPPMPeak;

        public string LifeRemaining;

    }

    /// <summary>
    /// Point record; Zones and the three detector sub-records start null and stay null until set.
    /// </summary>
    public class InformationPoint
    {
        public uint Address = ((uint)0);

        public uint SubAddress = ((uint)0);

        public uint Flags = ((uint)0);

        public uint[] Zones;

        public InformationPointPhoto Photo;

        public InformationPointHeat Heat;

        public InformationPointCO CO;

        public string RunTime;

        public string Protocol;

        public string TypeString;

    }

    /// <summary>
    /// Zone record: everything except Flags and AlarmCount is kept as a string.
    /// </summary>
    public class InformationZone
    {
        public string Style;

        public string AbortSwitchStyle;

        public uint Flags = ((uint)0);

        public uint AlarmCount = ((uint)0);

        public string DaySensitivity;

        public string NightSensitivity;

        public string HeatSensitivity;

        public string ComboHeatSensitivity;

        public string LowTempHeatSensitivity;

        public string PredischargeSecTimer;

        public string ManRelPredischargeSecTimer;

        public string SoakTime;

        public string AutoSilenceMinTimer;

        public string AutoUnsilenceMinTimer;

        public string SilenceInhibitMinTimer;

        public string RestoreDelaySecTimer;

        public string ActivationDelaySecTimer;

        public string PredischargeOutputPattern;

        public string OutputPattern;

        public string TestFrequency;

        public string TestMonths;

        public string TestDayOfMonth;

        public string TestDays;

        public string TestTime;

        public string ValidationTime;

        public string EnabledLEDStatusTracking;

        public string AllowMultipleActivations;

    }

    /// <summary>
    /// Here the license count is a single int, unlike ClientInformation, which keeps a map from int
    /// to int.
    /// </summary>
    public class InformationClient
    {
        public string DatabaseRevision;

        public string DatabaseServerClientUri;

        public string DatabaseServerClientIP;

        public int LicenseObjectCount;

    }

    /// <summary>
    /// Server record of four strings, all starting null.
    /// </summary>
    public class InformationRennoVexServer
    {
        public string ComputerName;

        public string IPAddressList;

        public string CloudAlternateHostname;

        public string Version;

    }

    /// <summary>
    /// A name and value pair plus two int tags; PropertyID and DataType start at 0.
    /// </summary>
    public class InformationStringPropertyItem
    {
        public string ItemName;

        public string ItemValue;

        public int PropertyID = 0;

        public int DataType = 0;

    }

    /// <summary>
    /// Sensor record; every field is a string except Test, which starts false.
    /// </summary>
    public class InformationGuardianSensor
    {
        public string SensorId;

        public bool Test = false;

        public string Ip;

        public string Facility;

        public string Floor;

        public string Location;

        public string Description;

        public string SiteId;

        public string ConfidenceLevel;

        public string Range;

        public string Direction;

        public string DataCloset;

        public string SwitchName;

        public string SwitchPort;

        public string Temperature;

        public string SensorVersion;

        public string SystemType;

    }

    /// <summary>
    /// BACnet global settings; the numeric fields start at 0 and ClientName is explicitly null.
    /// </summary>
    public class InformationBACnetGlobal
    {
        public int ClientPort = 0;

        public int ServerPort = 0;

        public uint ClientID = ((uint)0);

        public string ClientName = null;

        public uint MaxInstance = ((uint)0);

        public uint WhoIsWait = ((uint)0);

        /// <summary>
        /// The BBMD address is held as a uint, not a string like the other IP fields.
        /// </summary>
        public uint BBMDAddress = ((uint)0);

        public uint BBMDPort = ((uint)0);

        public uint BBMDTimeToLive = ((uint)0);

        public uint ClientAddress = ((uint)0);

    }

    /// <summary>
    /// Per-device polling delays start at 0 and every option flag starts false.
    /// </summary>
    public class InformationBACnetDevice
    {
        public uint PollDelay = ((uint)0);

        public uint KeepAliveDelay = ((uint)0);

        public uint WhoIsDelay = ((uint)0);

        public bool UseGetEventInformation = false;

        public bool UseReadPropertyMultiple = false;

        public bool UseObjectListByArrayIndex = false;

        public bool EventsByNotification = false;

    }

    /// <summary>
    /// Notification class settings; every numeric field starts at 0 and every flag false.
    /// </summary>
    public class InformationBACnetNotificationClass
    {
        public bool AckRequired = false;

        public uint RefreshTime = ((uint)0);

        public bool UseObjectID = false;

        public bool UseAddRemoveList = false;

        public int DOW = 0;

        public uint StartTime = ((uint)0);

        public uint StopTime = ((uint)0);

        public bool UseConfirmed = false;

        public int ProcessID = 0;

        public bool ProgrammedInDevice = false;

    }

    /// <summary>
    /// ObjectType here is a raw uint, not the ObjectType enum.
    /// </summary>
    public class InformationBACnetObject
    {
        public string ObjectName;

        public uint ObjectType;

        public uint ObjectInstance;

        public string Description;

        public uint NotificationClassInstance;

        /// <summary>
        /// Device and NotificationClass are sub-records that start null and stay null until set.
        /// </summary>
        public InformationBACnetDevice Device;

        public InformationBACnetNotificationClass NotificationClass;

    }

    /// <summary>
    /// Audio record of three strings: route, name and IP address.
    /// </summary>
    public class InformationAudio
    {
        public string Route;

        public string Name;

        public string IPAddress;

    }

    /// <summary>
    /// Reply to an information request; Type and Name describe the object, and MessageType tells
    /// which record fields apply.
    /// </summary>
    public class Information
    {
        public ObjectType Type;

        public string Name;

        public InformationType MessageType;

        /// <summary>
        /// Starts as InformationError.None (0), since that is the default enum value.
        /// </summary>
        public InformationError Error;

        /// <summary>
        /// Each sub-record and StringProperties start null; readers must check for null before
        /// using one.
        /// </summary>
        public InformationPanel Panel;

        public InformationModule Module;

        public InformationPoint Point;

        public InformationZone Zone;

        public InformationClient Client;

        public InformationBACnetGlobal BACnetGlobal;

        public InformationBACnetObject BACnetObject;

        public InformationRennoVexServer RennoVexServer;

        public InformationGuardianSensor GuardianSensor;

        public InformationAudio Audio;

        public List<InformationStringPropertyItem> StringProperties;

    }

    /// <summary>
    /// Pairs a list entry with its information, so each result item names the object it belongs to.
    /// </summary>
    public class MultipleInformationItem
    {
        public ObjectListEntry ObjectItem;

        public Information InformationItem;

    }

    /// <summary>
    /// Reply to a multiple information request, passed to OnMultipleInformation.
    /// </summary>
    public class MultipleInformation
    {
        /// <summary>
        /// Defaults to Success (0) because that is the enum's zero value; data starts null.
        /// </summary>
        public MultipleInformationResponseType code;

        public List<MultipleInformationItem> data;

    }

    /// <summary>
    /// Fields start null except the license map, which is created empty so entries can be added
    /// straight away.
    /// </summary>
    public class ClientInformation
    {
        public string Name = null;

        public string DatabaseRevision = null;

        public string DatabaseServerClientUri = null;

        public string DatabaseServerClientIP = null;

        public Dictionary<int, int> LicenseObjectCount = new System.Collections.Generic.Dictionary<System.Int32, System.Int32>();

    }
}}}

/// <summary>
/// Starts before the first entry; MoveNext must be called before Current.
/// </summary>
public class SignalCategoryPropertiesTableTypeEnumerator
    : System.Collections.Generic.IEnumerator<VeldaFen.SignalCategoryProperties>
{
    /// <summary>
    /// Starts at -1, so the first MoveNext moves to index 0.
    /// </summary>
    int current_ = -1;

    public virtual unsafe VeldaFen.SignalCategoryProperties Current
    {
        // Reads the native table afresh on every access, so each read of Current returns a new
        // object.
        get
        {
            // Reading Current before MoveNext casts -1 to ulong, which gives ulong.MaxValue as the
            // index.
            return Fenrevel.Lib.fromNative(Fenrevel.Lib.Network.SignalType.categoryPropertiesTableAt((ulong)current_));
        }
    }

    /// <summary>
    /// The non-generic view does the same lookup at the same index and returns a separately
    /// converted object.
    /// </summary>
    unsafe object System.Collections.IEnumerator.Current
    {
        get
        {
            return Fenrevel.Lib.fromNative(Fenrevel.Lib.Network.SignalType.categoryPropertiesTableAt((ulong)current_));
        }
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public virtual bool MoveNext()
    {
        // Advances first, then compares with the live table size, so a table of size 0 yields
        // nothing.
        current_ = current_ + 1;
        // Worked case: with a table size of 3, successive calls give indexes 0, 1 and 2 and return
        // true, then index 3 returns false.
        return (ulong)current_ < Fenrevel.Lib.Network.SignalType.getCategoryPropertiesTableSize();
    }

    public virtual void Reset()
    {
        // Back to -1, so the next MoveNext starts again from the first entry.
        current_ = -1;
    }

    /// <summary>
    /// Holds no native resources, so there is nothing to release.
    /// </summary>
    protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
    {
    }

    public void Dispose()
    {
        Dispose(true);
        System.GC.SuppressFinalize(this);
    }

}

/// <summary>
/// Same scheme as the category enumerator, over the signal type table.
/// </summary>
public class SignalTypePropertiesTableTypeEnumerator
    : System.Collections.Generic.IEnumerator<VeldaFen.SignalTypeProperties>
{
    int current_ = -1;

    public virtual unsafe VeldaFen.SignalTypeProperties Current
    {
        get
        {
            // Converted afresh on every read from index current_; MoveNext must have returned true
            // first.
            return Fenrevel.Lib.fromNative(Fenrevel.Lib.Network.SignalType.typePropertiesTableAt((ulong)current_));
        }
    }

    unsafe object System.Collections.IEnumerator.Current
    {
        get
        {
            return Fenrevel.Lib.fromNative(Fenrevel.Lib.Network.SignalType.typePropertiesTableAt((ulong)current_));
        }
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public virtual bool MoveNext()
    {
        // Same pattern as the category enumerator, bounded by the type table size.
        current_ = current_ + 1;
        return (ulong)current_ < Fenrevel.Lib.Network.SignalType.getTypePropertiesTableSize();
    }

    public virtual void Reset()
    {
        // Restores the start position before index 0.
        current_ = -1;
    }

    protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
    {
    }

    public void Dispose()
    {
        Dispose(true);
        System.GC.SuppressFinalize(this);
    }

}

/// <summary>
/// Same scheme again, over the object type table in the native Object scope.
/// </summary>
public class ObjectTypePropertiesTableEnumerator
    : System.Collections.Generic.IEnumerator<VeldaFen.ObjectTypeProperties>
{
    int current_ = -1;

    public virtual unsafe VeldaFen.ObjectTypeProperties Current
    {
        get
        {
            // Converted afresh on every read; valid only after MoveNext has returned true.
            return Fenrevel.Lib.fromNative(Fenrevel.Lib.Network.Object.typePropertiesTableAt((ulong)current_));
        }
    }

    unsafe object System.Collections.IEnumerator.Current
    {
        get
        {
            return Fenrevel.Lib.fromNative(Fenrevel.Lib.Network.Object.typePropertiesTableAt((ulong)current_));
        }
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public virtual bool MoveNext()
    {
        // Bounded by the object type table size, read on every step.
        current_ = current_ + 1;
        return (ulong)current_ < Fenrevel.Lib.Network.Object.getTypePropertiesTableSize();
    }

    public virtual void Reset()
    {
        // Restores the start position, so enumeration can begin again from index 0.
        current_ = -1;
    }

    /// <summary>
    /// Nothing native is held, so disposing does nothing.
    /// </summary>
    protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
    {
    }

    public void Dispose()
    {
        Dispose(true);
        System.GC.SuppressFinalize(this);
    }

}
