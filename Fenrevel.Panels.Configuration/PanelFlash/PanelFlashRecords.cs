/*
 * Defines the panel-flash configuration records (cross zones, zone pools, relays, dialers,
 * keypads, point devices and IP dialer targets) and moves each one to and from a stream field by
 * field through the Structure helpers. Top-level records begin with a FlashHeader, either directly
 * or inside a PDeviceFlashHeader, and nest header-less IFlashSerializable entries written inline.
 * Every field gets a fixed string length, integer width or array element count, and Serialize and
 * Deserialize must use the same order and the same arguments. Init builds a blank record with
 * Structure.InitFields and then sizes each array to its maximum. Deserialize replaces nested
 * objects with new instances rather than filling the existing ones.
 */
using System.IO;

namespace Fenrevel.Panels.Configuration.PanelFlash
{
    #region Cross Zone Types

    /// <summary>
    /// Record holding the cross-zone definition table behind a FlashHeader. On the stream the
    /// header comes first, followed by the definitions array written with a fixed count of 100.
    /// </summary>
    public sealed class CrossZone : IFlashRecord
    {
        /// <summary>
        /// The same constant is passed to SerializeArray, DeserializeArray and NewArray, so the
        /// written layout, the read layout and a blank record all agree on 100 slots. Changing it
        /// changes the record's layout.
        /// </summary>
        private const int MaximumCrossZoneDefinitions = 100;

        private FlashHeader _header;
        /// <summary>
        /// Init sizes this to MaximumCrossZoneDefinitions. Deserialize replaces it with the array
        /// returned by DeserializeArray.
        /// </summary>
        private CrossZoneDefinition[] _crossZones;

        public CrossZone()
        {

        }

        public FlashHeader Header
        {
            get { return _header; }
            set { _header = value; }
        }

        public CrossZoneDefinition[] CrossZones
        {
            get { return _crossZones; }
            set { _crossZones = value; }
        }

        /// <summary>
        /// Writes the header and then the definitions. The header is used directly, so it must be
        /// set by Deserialize, by the Header setter or by whatever Init arranges before this is
        /// called.
        /// </summary>
        public void Serialize(Stream stream)
        {
            _header.Serialize(stream);
            Structure.SerializeArray(stream, _crossZones, MaximumCrossZoneDefinitions);
        }

        /// <summary>
        /// Reads in the same order Serialize writes: header first, then 100 definitions. If the two
        /// orders differ, every field after the first difference is read from the wrong place.
        /// </summary>
        public void Deserialize(Stream stream)
        {
            // A new FlashHeader is created before reading, so a header held through the Header
            // property beforehand keeps its old values and is no longer this record's header.
            _header = new FlashHeader();
            _header.Deserialize(stream);
            _crossZones = Structure.DeserializeArray<CrossZoneDefinition>(stream, MaximumCrossZoneDefinitions);
        }

        /// <summary>
        /// InitFields runs first, and the array is assigned afterwards. Because of this order, the
        /// 100-entry array is what remains whatever InitFields did to the field.
        /// </summary>
        public void Init()
        {
            Structure.InitFields(this);
            // NewArray is given the same count the stream code uses, so a blank record serializes
            // with exactly the shape it is read back with.
            CrossZones = Structure.NewArray<CrossZoneDefinition>(MaximumCrossZoneDefinitions);
        }
    }

    /// <summary>
    /// Record of 100 ushort zone values behind a FlashHeader. The values are plain integers, not
    /// nested records, so the integer-array helpers are used instead of the record-array ones.
    /// </summary>
    public sealed class ZoneAssignmentPool : IFlashRecord
    {
        private const int ZonePoolSize = 100;

        private FlashHeader _header;
        /// <summary>
        /// Each element goes to the stream at ushort width, as named by typeof(ushort) in both
        /// stream calls.
        /// </summary>
        private ushort[] _zonePools;

        public ZoneAssignmentPool()
        {

        }

        public FlashHeader Header
        {
            get { return _header; }
            set { _header = value; }
        }

        public ushort[] ZonePools
        {
            get { return _zonePools; }
            set { _zonePools = value; }
        }

        public void Serialize(Stream stream)
        {
            _header.Serialize(stream);
            // The typeof(ushort) width and the count of 100 must match the Deserialize call, or
            // the reader would consume a different number of bytes than were written.
            Structure.SerializeIntArray(stream, _zonePools, ZonePoolSize, typeof(ushort));
        }

        public void Deserialize(Stream stream)
        {
            _header = new FlashHeader();
            _header.Deserialize(stream);
            // The generic argument sets the element type of the returned array, and typeof(ushort)
            // sets the width read per element; here they are the same type.
            _zonePools = Structure.DeserializeIntArray<ushort>(stream, ZonePoolSize, typeof(ushort));
        }

        public void Init()
        {
            Structure.InitFields(this);
            // A plain new ushort[100] is enough because the element type is a value type; every
            // slot starts at zero, unlike the nested-record arrays built with NewArray.
            ZonePools = new ushort[ZonePoolSize];
        }
    }

    /// <summary>
    /// Header-less single-field entry used inside OnBoardProgrammableRelays. Its whole serialized
    /// form is the relay type at byte width.
    /// </summary>
    public sealed class ProgrammableRelay : IFlashSerializable
    {
        private ProgrammableRelayType _type;

        public ProgrammableRelay()
        {

        }

        public ProgrammableRelayType Type
        {
            get { return _type; }
            set { _type = value; }
        }

        public void Serialize(Stream stream)
        {
            // The enum value goes to the stream at byte width, so only type values that fit in a
            // byte survive a write followed by a read.
            Structure.SerializeInt(stream, _type, typeof(byte));
        }

        public void Deserialize(Stream stream)
        {
            // The width named here must equal the one in Serialize; the generic argument converts
            // the read integer back to ProgrammableRelayType.
            _type = Structure.DeserializeInt<ProgrammableRelayType>(stream, typeof(byte));
        }

        public void Init()
        {
            Structure.InitFields(this);
        }
    }

    /// <summary>
    /// Record for on-board relays: a FlashHeader, then 4 ProgrammableRelay entries, then 8 reserved
    /// ushort values. The reserved block is written and read like any other field, so the stream
    /// offsets of anything after it stay the same.
    /// </summary>
    public sealed class OnBoardProgrammableRelays : IFlashRecord
    {
        private const int ReservedSize = 8;
        private const int ProgrammableRelayMaximum = 4;

        private FlashHeader _header;
        private ProgrammableRelay[] _onBoardRelays;
        /// <summary>
        /// Named as bytes but typed and written as ushort values: ReservedSize (8) elements at
        /// ushort width each, as set by typeof(ushort) in the stream calls.
        /// </summary>
        private ushort[] _reservedBytes;

        public OnBoardProgrammableRelays()
        {

        }

        public FlashHeader Header
        {
            get { return _header; }
            set { _header = value; }
        }

        public ProgrammableRelay[] OnBoardRelays
        {
            get { return _onBoardRelays; }
            set { _onBoardRelays = value; }
        }

        public ushort[] ReservedBytes
        {
            get { return _reservedBytes; }
            set { _reservedBytes = value; }
        }


        /// <summary>
        /// Order is header, relays, reserved values; Deserialize reads in the same order.
        /// </summary>
        public void Serialize(Stream stream)
        {
            _header.Serialize(stream);
            Structure.SerializeArray(stream, _onBoardRelays, ProgrammableRelayMaximum);
            // The reserved values are written back as held, so values read by Deserialize go out
            // again unchanged on the next Serialize.
            Structure.SerializeIntArray(stream, _reservedBytes, ReservedSize, typeof(ushort));
        }

        public void Deserialize(Stream stream)
        {
            _header = new FlashHeader();
            _header.Deserialize(stream);
            _onBoardRelays = Structure.DeserializeArray<ProgrammableRelay>(stream, ProgrammableRelayMaximum);
            _reservedBytes = Structure.DeserializeIntArray<ushort>(stream, ReservedSize, typeof(ushort));
        }

        /// <summary>
        /// Init explicitly creates only the relay array; ReservedBytes is left as InitFields leaves
        /// it.
        /// </summary>
        public void Init()
        {
            Structure.InitFields(this);
            // Four relay slots, the same count the stream calls use.
            OnBoardRelays = Structure.NewArray<ProgrammableRelay>(ProgrammableRelayMaximum);
        }
    }

    #endregion

    #region Device Types

    /// <summary>
    /// Header shared by every device record in this file: a FlashHeader followed by a name, device
    /// type, address and flags. Device records such as Dialer and SlcLoop hold one of these and
    /// route their Header property through it.
    /// </summary>
    public sealed class PDeviceFlashHeader : IFlashRecord
    {
        /// <summary>
        /// Passed as the fixed length for Name in both directions, so a longer name cannot change
        /// the offsets of the fields after it only if SerializeString keeps to this length.
        /// </summary>
        private const int StandardTextLength = 21;

        private FlashHeader _header;
        private string _name;
        private PLinkDeviceType _deviceType;
        private byte _address;
        private ushort _flags;

        public PDeviceFlashHeader()
        {

        }

        public FlashHeader Header
        {
            get { return _header; }
            set { _header = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public PLinkDeviceType DeviceType
        {
            get { return _deviceType; }
            set { _deviceType = value; }
        }

        public byte Address
        {
            get { return _address; }
            set { _address = value; }
        }

        public ushort Flags
        {
            get { return _flags; }
            set { _flags = value; }
        }

        /// <summary>
        /// Field order is header, name (length 21), device type and address at byte width, then
        /// flags at ushort width. Deserialize must keep this order and these widths.
        /// </summary>
        public void Serialize(Stream stream)
        {
            _header.Serialize(stream);
            Structure.SerializeString(stream, _name, StandardTextLength);
            Structure.SerializeInt(stream, _deviceType, typeof(byte));
            Structure.SerializeInt(stream, _address, typeof(byte));
            Structure.SerializeInt(stream, _flags, typeof(ushort));
        }

        /// <summary>
        /// A fresh FlashHeader is built and read first; the remaining fields are then overwritten
        /// in the same order Serialize wrote them.
        /// </summary>
        public void Deserialize(Stream stream)
        {
            _header = new FlashHeader();
            _header.Deserialize(stream);
            _name = Structure.DeserializeString(stream, StandardTextLength);
            _deviceType = Structure.DeserializeInt<PLinkDeviceType>(stream, typeof(byte));
            _address = Structure.DeserializeInt<byte>(stream, typeof(byte));
            _flags = Structure.DeserializeInt<ushort>(stream, typeof(ushort));
        }

        public void Init()
        {
            Structure.InitFields(this);
        }
    }

    /// <summary>
    /// Header-less reporting target nested twice in each DialerTableEntry: an account id string of
    /// length 11, a phone number of length 21 and a byte of flags.
    /// </summary>
    public sealed class DialerTarget : IFlashSerializable
    {
        private const int ReportAccountLength = 11;
        private const int PhoneNumberLength = 21;

        private string _primaryReportAccountId;
        private string _phoneNumber;
        private DialerTargetFlags _flags;

        public DialerTarget()
        {

        }

        public string PrimaryReportAccountId
        {
            get { return _primaryReportAccountId; }
            set { _primaryReportAccountId = value; }
        }

        public string PhoneNumber
        {
            get { return _phoneNumber; }
            set { _phoneNumber = value; }
        }

        public DialerTargetFlags Flags
        {
            get { return _flags; }
            set { _flags = value; }
        }

        /// <summary>
        /// Strings go first, then the flags byte. Both string lengths are fixed, so the flags byte
        /// sits at the same offset whatever text is stored.
        /// </summary>
        public void Serialize(Stream stream)
        {
            Structure.SerializeString(stream, _primaryReportAccountId, ReportAccountLength);
            Structure.SerializeString(stream, _phoneNumber, PhoneNumberLength);
            Structure.SerializeInt(stream, _flags, typeof(byte));
        }

        /// <summary>
        /// Reads the same three fields in the same order and with the same lengths as Serialize.
        /// </summary>
        public void Deserialize(Stream stream)
        {
            _primaryReportAccountId = Structure.DeserializeString(stream, ReportAccountLength);
            _phoneNumber = Structure.DeserializeString(stream, PhoneNumberLength);
            _flags = Structure.DeserializeInt<DialerTargetFlags>(stream, typeof(byte));
        }

        public void Init()
        {
            Structure.InitFields(this);
        }
    }

    /// <summary>
    /// One dialer table row: flags and event mask at byte width, a primary and a secondary
    /// DialerTarget inline, then a 64-bit panel mask. Its integer fields take 1 + 1 + 8 = 10 bytes,
    /// not counting the two targets' own strings and flags.
    /// </summary>
    public sealed class DialerTableEntry : IFlashSerializable
    {
        private DialerTableEntryFlags _flags;
        private DialerTableEventMask _eventMask;
        private DialerTarget _primaryTarget;
        private DialerTarget _secondaryTarget;
        /// <summary>
        /// Written at full ulong width, so all 64 bits are kept through a write and read.
        /// </summary>
        private ulong _panelMask;

        public DialerTableEntry()
        {

        }

        public DialerTableEntryFlags Flags
        {
            get { return _flags; }
            set { _flags = value; }
        }

        public DialerTableEventMask EventMask
        {
            get { return _eventMask; }
            set { _eventMask = value; }
        }

        public DialerTarget PrimaryTarget
        {
            get { return _primaryTarget; }
            set { _primaryTarget = value; }
        }

        public DialerTarget SecondaryTarget
        {
            get { return _secondaryTarget; }
            set { _secondaryTarget = value; }
        }

        public ulong PanelMask
        {
            get { return _panelMask; }
            set { _panelMask = value; }
        }

        /// <summary>
        /// Both targets are serialized by calling them directly, so both must be non-null before
        /// writing.
        /// </summary>
        public void Serialize(Stream stream)
        {
            Structure.SerializeInt(stream, _flags, typeof(byte));
            Structure.SerializeInt(stream, _eventMask, typeof(byte));
            // Primary before secondary; the reader creates and fills them in that same order.
            _primaryTarget.Serialize(stream);
            _secondaryTarget.Serialize(stream);
            Structure.SerializeInt(stream, _panelMask, typeof(ulong));
        }

        /// <summary>
        /// Mirrors Serialize field by field; changing one order without the other misreads
        /// everything that follows.
        /// </summary>
        public void Deserialize(Stream stream)
        {
            _flags = Structure.DeserializeInt<DialerTableEntryFlags>(stream, typeof(byte));
            _eventMask = Structure.DeserializeInt<DialerTableEventMask>(stream, typeof(byte));
            // New DialerTarget objects are created here, so targets held by callers before the
            // read are not updated and stop being part of this entry.
            _primaryTarget = new DialerTarget();
            _primaryTarget.Deserialize(stream);
            _secondaryTarget = new DialerTarget();
            _secondaryTarget.Deserialize(stream);
            _panelMask = Structure.DeserializeInt<ulong>(stream, typeof(ulong));
        }

        public void Init()
        {
            Structure.InitFields(this);
        }
    }

    /// <summary>
    /// Header-less phone-line settings: ring count at byte width, a prefix string of length 11 and
    /// a flags byte.
    /// </summary>
    public sealed class PhoneLineConfiguration : IFlashSerializable
    {
        private const int LinePrefixLength = 11;

        private byte _numberOfRings;
        private string _linePrefix;
        private PhoneLineFlags _flags;

        public PhoneLineConfiguration()
        {

        }

        public byte NumberOfRings
        {
            get { return _numberOfRings; }
            set { _numberOfRings = value; }
        }

        public string LinePrefix
        {
            get { return _linePrefix; }
            set { _linePrefix = value; }
        }

        public PhoneLineFlags Flags
        {
            get { return _flags; }
            set { _flags = value; }
        }

        /// <summary>
        /// Ring count, then prefix, then flags; ring count and flags each hold values 0 to 255
        /// only, as they are byte fields written at byte width.
        /// </summary>
        public void Serialize(Stream stream)
        {
            Structure.SerializeInt(stream, _numberOfRings, typeof(byte));
            Structure.SerializeString(stream, _linePrefix, LinePrefixLength);
            Structure.SerializeInt(stream, _flags, typeof(byte));
        }

        public void Deserialize(Stream stream)
        {
            _numberOfRings = Structure.DeserializeInt<byte>(stream, typeof(byte));
            _linePrefix = Structure.DeserializeString(stream, LinePrefixLength);
            _flags = Structure.DeserializeInt<PhoneLineFlags>(stream, typeof(byte));
        }

        public void Init()
        {
            Structure.InitFields(this);
        }
    }

    /// <summary>
    /// Dialer device record: a PDeviceFlashHeader, 20 DialerTableEntry rows and 2
    /// PhoneLineConfiguration entries, written in that order.
    /// </summary>
    public sealed class Dialer : IFlashDeviceRecord
    {
        /// <summary>
        /// Public, unlike most counts here, so other code can use the table size; it also sets how
        /// many rows are written, read and allocated.
        /// </summary>
        public const int DialerTableMaximumSize = 20;
        private const int PhoneLineMaximum = 2;

        private PDeviceFlashHeader _deviceHeader;
        private DialerTableEntry[] _dialerTables;
        private PhoneLineConfiguration[] _lineConfigurations;

        public Dialer()
        {

        }

        /// <summary>
        /// Reads and writes the FlashHeader inside DeviceHeader, so DeviceHeader must be non-null
        /// before this property is used.
        /// </summary>
        public FlashHeader Header
        {
            get { return _deviceHeader.Header; }
            set { _deviceHeader.Header = value; }
        }

        public PDeviceFlashHeader DeviceHeader
        {
            get { return _deviceHeader; }
            set { _deviceHeader = value; }
        }

        public DialerTableEntry[] DialerTables
        {
            get { return _dialerTables; }
            set { _dialerTables = value; }
        }

        public PhoneLineConfiguration[] LineConfigurations
        {
            get { return _lineConfigurations; }
            set { _lineConfigurations = value; }
        }

        /// <summary>
        /// Device header, then 20 dialer rows, then 2 line configurations.
        /// </summary>
        public void Serialize(Stream stream)
        {
            _deviceHeader.Serialize(stream);
            Structure.SerializeArray(stream, _dialerTables, DialerTableMaximumSize);
            Structure.SerializeArray(stream, _lineConfigurations, PhoneLineMaximum);
        }

        /// <summary>
        /// A new PDeviceFlashHeader replaces any previous one before the arrays are read in the
        /// order Serialize wrote them.
        /// </summary>
        public void Deserialize(Stream stream)
        {
            _deviceHeader = new PDeviceFlashHeader();
            _deviceHeader.Deserialize(stream);
            _dialerTables = Structure.DeserializeArray<DialerTableEntry>(stream, DialerTableMaximumSize);
            _lineConfigurations = Structure.DeserializeArray<PhoneLineConfiguration>(stream, PhoneLineMaximum);
        }

        /// <summary>
        /// After InitFields, both arrays are replaced with arrays of the counts the stream code
        /// uses: 20 table rows and 2 line configurations.
        /// </summary>
        public void Init()
        {
            Structure.InitFields(this);
            DialerTables = Structure.NewArray<DialerTableEntry>(DialerTableMaximumSize);
            LineConfigurations = Structure.NewArray<PhoneLineConfiguration>(PhoneLineMaximum);
        }
    }

    /// <summary>
    /// Keypad device record: just a PDeviceFlashHeader, with no body after it.
    /// </summary>
    public sealed class Keypad : IFlashDeviceRecord
    {
        private PDeviceFlashHeader _deviceHeader;

        public Keypad()
        {

        }

        public FlashHeader Header
        {
            get { return _deviceHeader.Header; }
            set { _deviceHeader.Header = value; }
        }

        public PDeviceFlashHeader DeviceHeader
        {
            get { return _deviceHeader; }
            set { _deviceHeader = value; }
        }

        /// <summary>
        /// The whole keypad record is its device header, so a keypad's serialized size equals that
        /// of a PDeviceFlashHeader.
        /// </summary>
        public void Serialize(Stream stream)
        {
            _deviceHeader.Serialize(stream);
        }

        public void Deserialize(Stream stream)
        {
            _deviceHeader = new PDeviceFlashHeader();
            _deviceHeader.Deserialize(stream);
        }

        public void Init()
        {
            Structure.InitFields(this);
        }
    }

    #endregion

    #region Point Devices

    /// <summary>
    /// One addressable point on a device: a name of length 21, address and sub-address, point type,
    /// function and flags at byte width, then two ushort zone-assignment fields. SlcLoop and the
    /// power-supply and card records store arrays of these.
    /// </summary>
    public sealed class PointData : IFlashSerializable
    {
        /// <summary>
        /// Public and equal to PDeviceFlashHeader's private name length, but each class passes its
        /// own constant, so changing one does not change the other.
        /// </summary>
        public const int StandardTextLength = 21;

        private string _name;
        private byte _address;
        private byte _subAddress;
        private PadDevicePointType _pointType;
        private PadDevicePointFunction _function;
        private PointDataFlags _flags;
        private ushort _zoneAssignmentCount;
        private ushort _zoneAssignmentIndex;

        public PointData()
        {

        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public byte Address
        {
            get { return _address; }
            set { _address = value; }
        }

        public byte SubAddress
        {
            get { return _subAddress; }
            set { _subAddress = value; }
        }

        public PadDevicePointType PointType
        {
            get { return _pointType; }
            set { _pointType = value; }
        }

        public PadDevicePointFunction Function
        {
            get { return _function; }
            set { _function = value; }
        }

        public PointDataFlags Flags
        {
            get { return _flags; }
            set { _flags = value; }
        }

        public ushort ZoneAssignmentCount
        {
            get { return _zoneAssignmentCount; }
            set { _zoneAssignmentCount = value; }
        }

        public ushort ZoneAssignmentIndex
        {
            get { return _zoneAssignmentIndex; }
            set { _zoneAssignmentIndex = value; }
        }

        /// <summary>
        /// Order is name, five byte-width fields, then count and index at ushort width; Deserialize
        /// reads them back in the same order and widths.
        /// </summary>
        public void Serialize(Stream stream)
        {
            Structure.SerializeString(stream, _name, StandardTextLength);
            Structure.SerializeInt(stream, _address, typeof(byte));
            Structure.SerializeInt(stream, _subAddress, typeof(byte));
            Structure.SerializeInt(stream, _pointType, typeof(byte));
            Structure.SerializeInt(stream, _function, typeof(byte));
            Structure.SerializeInt(stream, _flags, typeof(byte));
            // Count and index are written at ushort width, so each ranges from 0 to 65535.
            Structure.SerializeInt(stream, _zoneAssignmentCount, typeof(ushort));
            Structure.SerializeInt(stream, _zoneAssignmentIndex, typeof(ushort));
        }

        /// <summary>
        /// Each field is overwritten from the stream in Serialize's order; none depends on the
        /// others while reading.
        /// </summary>
        public void Deserialize(Stream stream)
        {
            _name = Structure.DeserializeString(stream, StandardTextLength);
            _address = Structure.DeserializeInt<byte>(stream, typeof(byte));
            _subAddress = Structure.DeserializeInt<byte>(stream, typeof(byte));
            _pointType = Structure.DeserializeInt<PadDevicePointType>(stream, typeof(byte));
            _function = Structure.DeserializeInt<PadDevicePointFunction>(stream, typeof(byte));
            _flags = Structure.DeserializeInt<PointDataFlags>(stream, typeof(byte));
            _zoneAssignmentCount = Structure.DeserializeInt<ushort>(stream, typeof(ushort));
            _zoneAssignmentIndex = Structure.DeserializeInt<ushort>(stream, typeof(ushort));
        }

        public void Init()
        {
            Structure.InitFields(this);
        }
    }

    /// <summary>
    /// Signaling line circuit record: a PDeviceFlashHeader followed by a fixed array of PointData
    /// entries.
    /// </summary>
    public sealed class SlcLoop : IFlashDeviceWithPointsRecord
    {
        /// <summary>
        /// 127 points are written, read and allocated for every loop, however many are in use.
        /// </summary>
        public const int MaximumPointsPerLoop = 127;

        private PDeviceFlashHeader _deviceHeader;
        private PointData[] _points;

        public SlcLoop()
        {

        }

        public FlashHeader Header
        {
            get { return _deviceHeader.Header; }
            set { _deviceHeader.Header = value; }
        }

        public PDeviceFlashHeader DeviceHeader
        {
            get { return _deviceHeader; }
            set { _deviceHeader = value; }
        }

        public PointData[] Points
        {
            get { return _points; }
            set { _points = value; }
        }

        /// <summary>
        /// Device header, then the 127-entry point array.
        /// </summary>
        public void Serialize(Stream stream)
        {
            _deviceHeader.Serialize(stream);
            Structure.SerializeArray(stream, _points, MaximumPointsPerLoop);
        }

        /// <summary>
        /// A fresh device header is read first and then the 127 points.
        /// </summary>
        public void Deserialize(Stream stream)
        {
            _deviceHeader = new PDeviceFlashHeader();
            _deviceHeader.Deserialize(stream);
            _points = Structure.DeserializeArray<PointData>(stream, MaximumPointsPerLoop);
        }

        /// <summary>
        /// InitFields runs, and then Points is set to a 127-slot array matching the stream layout.
        /// </summary>
        public void Init()
        {
            Structure.InitFields(this);
            Points = Structure.NewArray<PointData>(MaximumPointsPerLoop);
        }
    }

    /// <summary>
    /// Power-supply device record with a fixed 4-point array; the layout matches SlcLoop apart from
    /// the count.
    /// </summary>
    public sealed class PowerSupply : IFlashDeviceWithPointsRecord
    {
        /// <summary>
        /// This count alone sets the write, read and Init array size for this record type.
        /// </summary>
        public const int MaximumPfc6075PowerSupplyPoints = 4;

        private PDeviceFlashHeader _deviceHeader;
        private PointData[] _points;

        public PowerSupply()
        {

        }

        public FlashHeader Header
        {
            get { return _deviceHeader.Header; }
            set { _deviceHeader.Header = value; }
        }

        public PDeviceFlashHeader DeviceHeader
        {
            get { return _deviceHeader; }
            set { _deviceHeader = value; }
        }

        public PointData[] Points
        {
            get { return _points; }
            set { _points = value; }
        }

        public void Serialize(Stream stream)
        {
            _deviceHeader.Serialize(stream);
            Structure.SerializeArray(stream, _points, MaximumPfc6075PowerSupplyPoints);
        }

        public void Deserialize(Stream stream)
        {
            _deviceHeader = new PDeviceFlashHeader();
            _deviceHeader.Deserialize(stream);
            _points = Structure.DeserializeArray<PointData>(stream, MaximumPfc6075PowerSupplyPoints);
        }

        public void Init()
        {
            Structure.InitFields(this);
            Points = Structure.NewArray<PointData>(MaximumPfc6075PowerSupplyPoints);
        }
    }

    /// <summary>
    /// Power-supply device record with a fixed 10-point array behind the device header; the count
    /// is used in the same three places as for the other point records.
    /// </summary>
    public sealed class Pfc6500PowerSupply : IFlashDeviceWithPointsRecord
    {
        public const int MaximumPfc6500PowerSupplyPoints = 10;

        private PDeviceFlashHeader _deviceHeader;
        private PointData[] _points;

        public Pfc6500PowerSupply()
        {

        }

        public FlashHeader Header
        {
            get { return _deviceHeader.Header; }
            set { _deviceHeader.Header = value; }
        }

        public PDeviceFlashHeader DeviceHeader
        {
            get { return _deviceHeader; }
            set { _deviceHeader = value; }
        }

        public PointData[] Points
        {
            get { return _points; }
            set { _points = value; }
        }

        public void Serialize(Stream stream)
        {
            _deviceHeader.Serialize(stream);
            Structure.SerializeArray(stream, _points, MaximumPfc6500PowerSupplyPoints);
        }

        public void Deserialize(Stream stream)
        {
            _deviceHeader = new PDeviceFlashHeader();
            _deviceHeader.Deserialize(stream);
            _points = Structure.DeserializeArray<PointData>(stream, MaximumPfc6500PowerSupplyPoints);
        }

        public void Init()
        {
            Structure.InitFields(this);
            Points = Structure.NewArray<PointData>(MaximumPfc6500PowerSupplyPoints);
        }
    }

    /// <summary>
    /// Power-supply device record with a fixed 8-point array behind the device header.
    /// </summary>
    public sealed class Psn1000PowerSupply : IFlashDeviceWithPointsRecord
    {
        public const int MaximumPsn1000PowerSupplyPoints = 8;

        private PDeviceFlashHeader _deviceHeader;
        private PointData[] _points;

        public Psn1000PowerSupply()
        {

        }

        public FlashHeader Header
        {
            get { return _deviceHeader.Header; }
            set { _deviceHeader.Header = value; }
        }

        public PDeviceFlashHeader DeviceHeader
        {
            get { return _deviceHeader; }
            set { _deviceHeader = value; }
        }

        public PointData[] Points
        {
            get { return _points; }
            set { _points = value; }
        }

        public void Serialize(Stream stream)
        {
            _deviceHeader.Serialize(stream);
            Structure.SerializeArray(stream, _points, MaximumPsn1000PowerSupplyPoints);
        }

        public void Deserialize(Stream stream)
        {
            _deviceHeader = new PDeviceFlashHeader();
            _deviceHeader.Deserialize(stream);
            _points = Structure.DeserializeArray<PointData>(stream, MaximumPsn1000PowerSupplyPoints);
        }

        public void Init()
        {
            Structure.InitFields(this);
            Points = Structure.NewArray<PointData>(MaximumPsn1000PowerSupplyPoints);
        }
    }

    /// <summary>
    /// Device record holding a device header followed by one ClassACardTargetDevice value.
    /// </summary>
    public sealed class ClassACard : IFlashDeviceRecord
    {
        private PDeviceFlashHeader _deviceHeader;
        private ClassACardTargetDevice _flags;

        public ClassACard()
        {

        }

        public FlashHeader Header
        {
            get { return _deviceHeader.Header; }
            set { _deviceHeader.Header = value; }
        }

        public PDeviceFlashHeader DeviceHeader
        {
            get { return _deviceHeader; }
            set { _deviceHeader = value; }
        }

        public ClassACardTargetDevice Flags
        {
            get { return _flags; }
            set { _flags = value; }
        }

        public void Serialize(Stream stream)
        {
            _deviceHeader.Serialize(stream);
            // This enum is written at ushort width, where the other enums in this file use byte,
            // so values up to 65535 survive a write followed by a read.
            Structure.SerializeInt(stream, _flags, typeof(ushort));
        }

        public void Deserialize(Stream stream)
        {
            _deviceHeader = new PDeviceFlashHeader();
            _deviceHeader.Deserialize(stream);
            _flags = Structure.DeserializeInt<ClassACardTargetDevice>(stream, typeof(ushort));
        }

        public void Init()
        {
            Structure.InitFields(this);
        }
    }

    /// <summary>
    /// Power-supply device record with a fixed 8-point array behind the device header, the same
    /// count as Psn1000PowerSupply.
    /// </summary>
    public sealed class Pfc6006SmpPowerSupply : IFlashDeviceWithPointsRecord
    {
        public const int MaximumPfc6006SmpPowerSupplyPoints = 8;

        private PDeviceFlashHeader _deviceHeader;
        private PointData[] _points;

        public Pfc6006SmpPowerSupply()
        {

        }

        public FlashHeader Header
        {
            get { return _deviceHeader.Header; }
            set { _deviceHeader.Header = value; }
        }

        public PDeviceFlashHeader DeviceHeader
        {
            get { return _deviceHeader; }
            set { _deviceHeader = value; }
        }

        public PointData[] Points
        {
            get { return _points; }
            set { _points = value; }
        }

        public void Serialize(Stream stream)
        {
            _deviceHeader.Serialize(stream);
            Structure.SerializeArray(stream, _points, MaximumPfc6006SmpPowerSupplyPoints);
        }

        public void Deserialize(Stream stream)
        {
            _deviceHeader = new PDeviceFlashHeader();
            _deviceHeader.Deserialize(stream);
            _points = Structure.DeserializeArray<PointData>(stream, MaximumPfc6006SmpPowerSupplyPoints);
        }

        public void Init()
        {
            Structure.InitFields(this);
            Points = Structure.NewArray<PointData>(MaximumPfc6006SmpPowerSupplyPoints);
        }
    }

    /// <summary>
    /// Power-supply device record with a fixed 5-point array; its count constant is private, unlike
    /// most of the other point records.
    /// </summary>
    public sealed class Pfc4064ConvPowerSupply : IFlashDeviceWithPointsRecord
    {
        private const int MaximumPfc4064ConvPowerSupplyPoints = 5;

        private PDeviceFlashHeader _deviceHeader;
        private PointData[] _points;

        public Pfc4064ConvPowerSupply()
        {

        }

        public FlashHeader Header
        {
            get { return _deviceHeader.Header; }
            set { _deviceHeader.Header = value; }
        }

        public PDeviceFlashHeader DeviceHeader
        {
            get { return _deviceHeader; }
            set { _deviceHeader = value; }
        }

        public PointData[] Points
        {
            get { return _points; }
            set { _points = value; }
        }

        public void Serialize(Stream stream)
        {
            _deviceHeader.Serialize(stream);
            Structure.SerializeArray(stream, _points, MaximumPfc4064ConvPowerSupplyPoints);
        }

        public void Deserialize(Stream stream)
        {
            _deviceHeader = new PDeviceFlashHeader();
            _deviceHeader.Deserialize(stream);
            _points = Structure.DeserializeArray<PointData>(stream, MaximumPfc4064ConvPowerSupplyPoints);
        }

        public void Init()
        {
            Structure.InitFields(this);
            Points = Structure.NewArray<PointData>(MaximumPfc4064ConvPowerSupplyPoints);
        }
    }

    /// <summary>
    /// Expander card record with a fixed 6-point array behind the device header, handled like the
    /// power-supply records.
    /// </summary>
    public sealed class Idc6ConvExpanderCard : IFlashDeviceWithPointsRecord
    {
        private const int MaximumIdc6ConvExpanderCardPoints = 6;

        private PDeviceFlashHeader _deviceHeader;
        private PointData[] _points;

        public Idc6ConvExpanderCard()
        {

        }

        public FlashHeader Header
        {
            get { return _deviceHeader.Header; }
            set { _deviceHeader.Header = value; }
        }

        public PDeviceFlashHeader DeviceHeader
        {
            get { return _deviceHeader; }
            set { _deviceHeader = value; }
        }

        public PointData[] Points
        {
            get { return _points; }
            set { _points = value; }
        }

        public void Serialize(Stream stream)
        {
            _deviceHeader.Serialize(stream);
            Structure.SerializeArray(stream, _points, MaximumIdc6ConvExpanderCardPoints);
        }

        public void Deserialize(Stream stream)
        {
            _deviceHeader = new PDeviceFlashHeader();
            _deviceHeader.Deserialize(stream);
            _points = Structure.DeserializeArray<PointData>(stream, MaximumIdc6ConvExpanderCardPoints);
        }

        public void Init()
        {
            Structure.InitFields(this);
            Points = Structure.NewArray<PointData>(MaximumIdc6ConvExpanderCardPoints);
        }
    }

    #endregion

    #region IP Dialer Types

    /// <summary>
    /// Header-less IP reporting target: four fixed-length strings and eight integer fields written
    /// in one fixed order. The integer widths add up to 4 + 2 + 2 + 1 + 1 + 1 + 2 + 1 = 14 bytes,
    /// besides the strings.
    /// </summary>
    public sealed class IPDialerTarget : IFlashSerializable
    {
        /// <summary>
        /// The four string lengths (7, 7, 11 and 65) are passed as the fixed lengths in both stream
        /// methods.
        /// </summary>
        private const int IPReceiverNumberLength = 7;
        private const int IPDialerAccountPrefixLength = 7;
        private const int IPDialerAccountIdLength = 11;
        private const int EncryptionKeyLength = 65;

        private string _receiverNumber;
        private string _accountPrefix;
        private string _reportingAccountId;
        /// <summary>
        /// Stored and written as a 32-bit uint; how its bytes map to an address depends on
        /// SerializeInt.
        /// </summary>
        private uint _receiverStaticIP;
        private ushort _udpPortNumber;
        private ushort _supervisionInterval;
        private string _encryptionKey;
        private IPDialerTargetProtocol _targetProtocol;
        private IPDialerTargetFormat _targetFormat;
        private IPDialerTargetEncryption _targetEncryption;
        private IPDialerTargetDeliveryFlags _targetDeliveryFlags;
        private IPDialerTargetFlags _targetFlags;

        public IPDialerTarget()
        {

        }

        public string ReceiverNumber
        {
            get { return _receiverNumber; }
            set { _receiverNumber = value; }
        }

        public string AccountPrefix
        {
            get { return _accountPrefix; }
            set { _accountPrefix = value; }
        }

        public string ReportingAccountId
        {
            get { return _reportingAccountId; }
            set { _reportingAccountId = value; }
        }

        public uint ReceiverStaticIP
        {
            get { return _receiverStaticIP; }
            set { _receiverStaticIP = value; }
        }

        public ushort UdpPortNumber
        {
            get { return _udpPortNumber; }
            set { _udpPortNumber = value; }
        }

        public ushort SupervisionInterval
        {
            get { return _supervisionInterval; }
            set { _supervisionInterval = value; }
        }

        public string EncryptionKey
        {
            get { return _encryptionKey; }
            set { _encryptionKey = value; }
        }

        public IPDialerTargetProtocol TargetProtocol
        {
            get { return _targetProtocol; }
            set { _targetProtocol = value; }
        }

        public IPDialerTargetFormat TargetFormat
        {
            get { return _targetFormat; }
            set { _targetFormat = value; }
        }

        public IPDialerTargetEncryption TargetEncryption
        {
            get { return _targetEncryption; }
            set { _targetEncryption = value; }
        }

        public IPDialerTargetDeliveryFlags TargetDeliveryFlags
        {
            get { return _targetDeliveryFlags; }
            set { _targetDeliveryFlags = value; }
        }

        public IPDialerTargetFlags TargetFlags
        {
            get { return _targetFlags; }
            set { _targetFlags = value; }
        }

        /// <summary>
        /// Order: receiver number, account prefix, account id, static IP, UDP port, supervision
        /// interval, key, then protocol, format, encryption, delivery flags and target flags. The
        /// key is written between the two integer groups, not after them.
        /// </summary>
        public void Serialize(Stream stream)
        {
            Structure.SerializeString(stream, _receiverNumber, IPReceiverNumberLength);
            Structure.SerializeString(stream, _accountPrefix, IPDialerAccountPrefixLength);
            Structure.SerializeString(stream, _reportingAccountId, IPDialerAccountIdLength);
            Structure.SerializeInt(stream, _receiverStaticIP, typeof(uint));
            Structure.SerializeInt(stream, _udpPortNumber, typeof(ushort));
            Structure.SerializeInt(stream, _supervisionInterval, typeof(ushort));
            Structure.SerializeString(stream, _encryptionKey, EncryptionKeyLength);
            Structure.SerializeInt(stream, _targetProtocol, typeof(byte));
            Structure.SerializeInt(stream, _targetFormat, typeof(byte));
            Structure.SerializeInt(stream, _targetEncryption, typeof(byte));
            // Delivery flags are the only ushort among the trailing enums; the others are bytes.
            Structure.SerializeInt(stream, _targetDeliveryFlags, typeof(ushort));
            Structure.SerializeInt(stream, _targetFlags, typeof(byte));
        }

        /// <summary>
        /// Reads the twelve fields in the Serialize order with the same lengths and widths; a
        /// difference in any one shifts every field after it.
        /// </summary>
        public void Deserialize(Stream stream)
        {
            _receiverNumber = Structure.DeserializeString(stream, IPReceiverNumberLength);
            _accountPrefix = Structure.DeserializeString(stream, IPDialerAccountPrefixLength);
            _reportingAccountId = Structure.DeserializeString(stream, IPDialerAccountIdLength);
            _receiverStaticIP = Structure.DeserializeInt<uint>(stream, typeof(uint));
            _udpPortNumber = Structure.DeserializeInt<ushort>(stream, typeof(ushort));
            _supervisionInterval = Structure.DeserializeInt<ushort>(stream, typeof(ushort));
            _encryptionKey = Structure.DeserializeString(stream, EncryptionKeyLength);
            _targetProtocol = Structure.DeserializeInt<IPDialerTargetProtocol>(stream, typeof(byte));
            _targetFormat = Structure.DeserializeInt<IPDialerTargetFormat>(stream, typeof(byte));
            _targetEncryption = Structure.DeserializeInt<IPDialerTargetEncryption>(stream, typeof(byte));
            _targetDeliveryFlags = Structure.DeserializeInt<IPDialerTargetDeliveryFlags>(stream, typeof(ushort));
            _targetFlags = Structure.DeserializeInt<IPDialerTargetFlags>(stream, typeof(byte));
        }

        /// <summary>
        /// Only InitFields is called, as this record has no arrays to size.
        /// </summary>
        public void Init()
        {
            Structure.InitFields(this);
        }
    }

    #endregion
}
