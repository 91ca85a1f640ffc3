/*
 * Holds the flash record classes for dialer reporting tables, IP reporting targets and tables,
 * loop points, power supplies and output modules. Each class keeps its values in private fields
 * behind plain accessors. Serialize writes those fields to a Stream through Structure helpers,
 * each at a fixed width and in a fixed order, and Deserialize reads them back in that same order,
 * so the two methods must always change together. Device records begin with a PDeviceFlashHeader
 * whose Header they expose directly, and entries and targets are written inline inside their
 * parent's bytes. The constructors do nothing, so an object holds only default field values until
 * Init or Deserialize runs, and Init allocates arrays at the same counts the stream methods use.
 */
using System.IO;

namespace Fenrevel.Panels.Configuration.PanelFlash.Gen1
{
  /// <summary>
  /// One phone dialer reporting entry: panel id, event mask, then primary and secondary targets, in
  /// that order.
  /// </summary>
  sealed class DialerTableEntry : IFlashSerializable
  {
    /// <summary>
    /// First field of the entry on flash; this class writes it as a plain byte and does no range
    /// check.
    /// </summary>
    byte _panelId;
    /// <summary>
    /// Second field of the entry, kept as an enum in memory but given a one-byte slot on flash.
    /// </summary>
    DialerTableEventMask _eventMask;
    /// <summary>
    /// Serialize calls this target's own Serialize, so the target's bytes sit inline in the entry
    /// with no separator. Deserialize replaces the field with a new object rather than reading into
    /// the current one.
    /// </summary>
    DialerTarget _primaryTarget;
    DialerTarget _secondaryTarget;

    /// <summary>
    /// Leaves all four fields at their defaults; Init or Deserialize must run before the targets
    /// can be serialized.
    /// </summary>
    public DialerTableEntry()
    {
    }

    /// <summary>
    /// Plain accessor with no validation; any byte value is stored and later written as is.
    /// </summary>
    public byte PanelId
    {
      get
      {
        return _panelId;
      }
      set
      {
        _panelId = value;
      }
    }

    public DialerTableEventMask EventMask
    {
      get
      {
        return _eventMask;
      }
      set
      {
        _eventMask = value;
      }
    }

    /// <summary>
    /// No check is made here; whatever is assigned is the target Serialize writes first.
    /// </summary>
    public DialerTarget PrimaryTarget
    {
      get
      {
        return _primaryTarget;
      }
      set
      {
        _primaryTarget = value;
      }
    }

    public DialerTarget SecondaryTarget
    {
      get
      {
        return _secondaryTarget;
      }
      set
      {
        _secondaryTarget = value;
      }
    }

    /// <summary>
    /// Writes no count, length or marker of its own, so a reader finds each field only by the fixed
    /// widths of the ones before it.
    /// </summary>
    public void Serialize(Stream stream)
    {
      Structure.SerializeInt<byte>(stream, _panelId, typeof(byte));
      // The event mask is stored as a single byte, so only its low eight bits fit.
      Structure.SerializeInt<DialerTableEventMask>(stream, _eventMask, typeof(byte));
      // The primary target is written before the secondary one, and Deserialize reads them in the
      // same order.
      _primaryTarget.Serialize(stream);
      _secondaryTarget.Serialize(stream);
    }

    /// <summary>
    /// Every field is assigned from the stream, so nothing from the entry's previous state survives
    /// the read.
    /// </summary>
    public void Deserialize(Stream stream)
    {
      _panelId = Structure.DeserializeInt<byte>(stream, typeof(byte));
      _eventMask = Structure.DeserializeInt<DialerTableEventMask>(stream, typeof(byte));
      // Each target is created fresh before it is read, so the two never share an instance.
      _primaryTarget = new DialerTarget();
      _primaryTarget.Deserialize(stream);
      _secondaryTarget = new DialerTarget();
      _secondaryTarget.Deserialize(stream);
    }

    /// <summary>
    /// Unlike the device records' Init methods, no allocation follows InitFields here.
    /// </summary>
    public void Init()
    {
      // InitFields runs here with no further setup.
      Structure.InitFields(this);
    }
  }

  /// <summary>
  /// Phone dialer device record: device header, 20 reporting entries, then 2 phone line
  /// configurations.
  /// </summary>
  sealed class Dialer : IFlashDeviceRecord, IFlashRecord, IFlashSerializable
  {
    /// <summary>
    /// These counts define the record layout and must also match the array sizes that Init creates.
    /// </summary>
    const int DialerTableEntries = 20;
    /// <summary>
    /// Count of phone line configurations written after the reporting table, shared by Serialize,
    /// Deserialize and Init.
    /// </summary>
    const int PhoneLineMaximum = 2;

    /// <summary>
    /// Written first in the record. Header reads and writes through this object instead of keeping
    /// a value of its own.
    /// </summary>
    PDeviceFlashHeader _deviceHeader;
    /// <summary>
    /// Serialize passes the fixed count DialerTableEntries to SerializeArray, so the count used on
    /// flash does not come from this array's Length.
    /// </summary>
    DialerTableEntry[] _dialerTables;
    /// <summary>
    /// Like the reporting table, its count on flash comes from a constant, here PhoneLineMaximum,
    /// not from the array.
    /// </summary>
    PhoneLineConfiguration[] _lineConfigurations;

    public Dialer()
    {
    }

    /// <summary>
    /// Forwards to the device header's Header, so it has no storage of its own and works on
    /// whatever _deviceHeader currently holds.
    /// </summary>
    public FlashHeader Header
    {
      get
      {
        return _deviceHeader.Header;
      }
      set
      {
        _deviceHeader.Header = value;
      }
    }

    /// <summary>
    /// Replacing the device header also changes what Header returns, since Header forwards to it.
    /// </summary>
    public PDeviceFlashHeader DeviceHeader
    {
      get
      {
        return _deviceHeader;
      }
      set
      {
        _deviceHeader = value;
      }
    }

    /// <summary>
    /// The setter accepts any array and does not compare its length with DialerTableEntries.
    /// </summary>
    public DialerTableEntry[] DialerTables
    {
      get
      {
        return _dialerTables;
      }
      set
      {
        _dialerTables = value;
      }
    }

    public PhoneLineConfiguration[] LineConfigurations
    {
      get
      {
        return _lineConfigurations;
      }
      set
      {
        _lineConfigurations = value;
      }
    }

    /// <summary>
    /// The header is written by its own Serialize, so its size is whatever that method writes, and
    /// the two arrays follow straight after it.
    /// </summary>
    public void Serialize(Stream stream)
    {
      _deviceHeader.Serialize(stream);
      // The reporting table comes before the line configurations; swapping them would misplace
      // every later byte.
      Structure.SerializeArray<DialerTableEntry>(stream, _dialerTables, 
        DialerTableEntries);
      Structure.SerializeArray<PhoneLineConfiguration>(stream, _lineConfigurations, 
        PhoneLineMaximum);
    }

    /// <summary>
    /// A new header object is created before reading, so a header obtained earlier through
    /// DeviceHeader is not updated by this call.
    /// </summary>
    public void Deserialize(Stream stream)
    {
      _deviceHeader = new PDeviceFlashHeader();
      _deviceHeader.Deserialize(stream);
      // The field is replaced with the array DeserializeArray returns rather than filled in place,
      // so a caller still holding the earlier array keeps the old one.
      _dialerTables = Structure.DeserializeArray<DialerTableEntry>(stream, 
        DialerTableEntries);
      _lineConfigurations = Structure.DeserializeArray<PhoneLineConfiguration>(
        stream, PhoneLineMaximum);
    }

    public void Init()
    {
      // Init allocates both arrays at their full on-flash sizes.
      Structure.InitFields(this);
      // These assignments come after InitFields, so the arrays they create are the ones Init
      // leaves in place.
      DialerTables = Structure.NewArray<DialerTableEntry>(DialerTableEntries);
      LineConfigurations = Structure.NewArray<PhoneLineConfiguration>(PhoneLineMaximum);
    }
  }

  /// <summary>
  /// One IP reporting target. Strings occupy fixed-width slots and numbers fixed-width integers,
  /// all in a fixed order.
  /// </summary>
  sealed class IPDialerTarget : IFlashSerializable
  {
    /// <summary>
    /// These lengths set the width of each string slot on flash; changing any one shifts every
    /// field after it.
    /// </summary>
    const int IPReceiverNumberLength = 7;
    /// <summary>
    /// Prefix and receiver number share a width of 7, while the account id slot is wider at 11.
    /// </summary>
    const int IPDialerAccountPrefixLength = 7;
    const int IPDialerAccountIdLength = 11;
    /// <summary>
    /// The widest slot in the target; it alone accounts for 65 of the target's bytes.
    /// </summary>
    const int EncryptionKeyLength = 65;
    const int IPReceiverNameLength = 41;

    /// <summary>
    /// First field of the target, so its slot starts at byte 0.
    /// </summary>
    string _receiverNumber;
    string _accountPrefix;
    string _reportingAccountId;
    /// <summary>
    /// Held as a raw 32-bit number. This class does no conversion between it and address text, so
    /// byte order on flash is whatever SerializeInt uses.
    /// </summary>
    uint _receiverStaticIP;
    string _receiverDhcpName;
    /// <summary>
    /// Per-target port, separate from the record-level UdpProtocolPort that IPDialer writes ahead
    /// of its table.
    /// </summary>
    ushort _udpPortNumber;
    /// <summary>
    /// A 16-bit unsigned value, so it ranges from 0 to 65535. This class does not fix its unit.
    /// </summary>
    ushort _supervisionInterval;
    string _encryptionKey;
    /// <summary>
    /// The five enum fields from here down are written last, in the order declared, after the
    /// encryption key.
    /// </summary>
    IPDialerTargetProtocol _targetProtocol;
    IPDialerTargetFormat _targetFormat;
    IPDialerTargetEncryption _targetEncryption;
    IPDialerTargetDeliveryFlags _targetDeliveryFlags;
    IPDialerTargetFlags _targetFlags;

    public IPDialerTarget()
    {
    }

    /// <summary>
    /// No length check is made here; a string is only fitted to its fixed slot when the target is
    /// serialized.
    /// </summary>
    public string ReceiverNumber
    {
      get
      {
        return _receiverNumber;
      }
      set
      {
        _receiverNumber = value;
      }
    }

    public string AccountPrefix
    {
      get
      {
        return _accountPrefix;
      }
      set
      {
        _accountPrefix = value;
      }
    }

    public string ReportingAccountId
    {
      get
      {
        return _reportingAccountId;
      }
      set
      {
        _reportingAccountId = value;
      }
    }

    /// <summary>
    /// Any 32-bit value is accepted, including 0.
    /// </summary>
    public uint ReceiverStaticIP
    {
      get
      {
        return _receiverStaticIP;
      }
      set
      {
        _receiverStaticIP = value;
      }
    }

    /// <summary>
    /// Like the other string properties, this does no length check against the 41-byte slot.
    /// </summary>
    public string ReceiverDhcpName
    {
      get
      {
        return _receiverDhcpName;
      }
      set
      {
        _receiverDhcpName = value;
      }
    }

    /// <summary>
    /// Changing this does not touch IPDialer.UdpProtocolPort; the two ports are stored and written
    /// separately.
    /// </summary>
    public ushort UdpPortNumber
    {
      get
      {
        return _udpPortNumber;
      }
      set
      {
        _udpPortNumber = value;
      }
    }

    public ushort SupervisionInterval
    {
      get
      {
        return _supervisionInterval;
      }
      set
      {
        _supervisionInterval = value;
      }
    }

    /// <summary>
    /// The key is kept as text and written into a fixed-width string slot like the other strings.
    /// </summary>
    public string EncryptionKey
    {
      get
      {
        return _encryptionKey;
      }
      set
      {
        _encryptionKey = value;
      }
    }

    public IPDialerTargetProtocol TargetProtocol
    {
      get
      {
        return _targetProtocol;
      }
      set
      {
        _targetProtocol = value;
      }
    }

    public IPDialerTargetFormat TargetFormat
    {
      get
      {
        return _targetFormat;
      }
      set
      {
        _targetFormat = value;
      }
    }

    public IPDialerTargetEncryption TargetEncryption
    {
      get
      {
        return _targetEncryption;
      }
      set
      {
        _targetEncryption = value;
      }
    }

    public IPDialerTargetDeliveryFlags TargetDeliveryFlags
    {
      get
      {
        return _targetDeliveryFlags;
      }
      set
      {
        _targetDeliveryFlags = value;
      }
    }

    public IPDialerTargetFlags TargetFlags
    {
      get
      {
        return _targetFlags;
      }
      set
      {
        _targetFlags = value;
      }
    }

    /// <summary>
    /// Strings and integers alternate. The string widths come from the constants above, so each
    /// field's offset follows from the fields before it.
    /// </summary>
    public void Serialize(Stream stream)
    {
      Structure.SerializeString(stream, _receiverNumber, IPReceiverNumberLength);
      Structure.SerializeString(stream, _accountPrefix, IPDialerAccountPrefixLength);
      Structure.SerializeString(stream, _reportingAccountId, IPDialerAccountIdLength);
      // The static receiver address is stored as one 32-bit unsigned integer.
      Structure.SerializeInt<uint>(stream, _receiverStaticIP, typeof(uint));
      // The DHCP name slot begins 7 + 7 + 11 + 4 = 29 bytes into the target.
      Structure.SerializeString(stream, _receiverDhcpName, IPReceiverNameLength);
      // The port begins at 29 + 41 = 70, and the supervision interval at 72.
      Structure.SerializeInt<ushort>(stream, _udpPortNumber, typeof(ushort));
      Structure.SerializeInt<ushort>(stream, _supervisionInterval, typeof(ushort));
      // The key occupies a fixed 65-byte slot.
      Structure.SerializeString(stream, _encryptionKey, EncryptionKeyLength);
      // The enum block begins after the key at 74 + 65 = 139, with protocol at 139, format at 140
      // and encryption at 141.
      Structure.SerializeInt<IPDialerTargetProtocol>(stream, _targetProtocol, typeof(byte));
      Structure.SerializeInt<IPDialerTargetFormat>(stream, _targetFormat, typeof(byte));
      Structure.SerializeInt<IPDialerTargetEncryption>(stream, _targetEncryption, typeof(byte));
      // Delivery flags take two bytes, unlike the other one-byte enum fields around them.
      Structure.SerializeInt<IPDialerTargetDeliveryFlags>(stream, _targetDeliveryFlags, typeof(ushort));
      // The flags byte follows the two-byte delivery flags at 142 and 143, so it sits at 144, the
      // target's last byte.
      Structure.SerializeInt<IPDialerTargetFlags>(stream, _targetFlags, typeof(byte));
    }

    /// <summary>
    /// All thirteen fields are assigned from the stream, so the target keeps none of its earlier
    /// values.
    /// </summary>
    public void Deserialize(Stream stream)
    {
      // Reads follow the write order field for field; a target is 7+7+11+4+41+2+2+65+1+1+1+2+1 =
      // 145 bytes.
      _receiverNumber = Structure.DeserializeString(stream, IPReceiverNumberLength);
      _accountPrefix = Structure.DeserializeString(stream, IPDialerAccountPrefixLength);
      _reportingAccountId = Structure.DeserializeString(stream, 
        IPDialerAccountIdLength);
      _receiverStaticIP = Structure.DeserializeInt<uint>(stream, typeof(uint));
      _receiverDhcpName = Structure.DeserializeString(stream, IPReceiverNameLength);
      _udpPortNumber = Structure.DeserializeInt<ushort>(stream, typeof(ushort));
      _supervisionInterval = Structure.DeserializeInt<ushort>(stream, typeof(ushort));
      _encryptionKey = Structure.DeserializeString(stream, EncryptionKeyLength);
      _targetProtocol = Structure.DeserializeInt<IPDialerTargetProtocol>(stream, 
        typeof(byte));
      _targetFormat = Structure.DeserializeInt<IPDialerTargetFormat>(stream, typeof(byte));
      _targetEncryption = Structure.DeserializeInt<IPDialerTargetEncryption>(stream, 
        typeof(byte));
      // Read with a two-byte width to match the ushort width Serialize uses for this field.
      _targetDeliveryFlags = Structure.DeserializeInt<IPDialerTargetDeliveryFlags>(
        stream, typeof(ushort));
      _targetFlags = Structure.DeserializeInt<IPDialerTargetFlags>(stream, typeof(byte));
    }

    /// <summary>
    /// The target has no arrays, so InitFields is its only setup step.
    /// </summary>
    public void Init()
    {
      Structure.InitFields(this);
    }
  }

  /// <summary>
  /// One IP reporting entry: panel id, event mask, then exactly two IP targets.
  /// </summary>
  sealed class IPDialerTableEntry : IFlashSerializable
  {
    /// <summary>
    /// First byte of the entry, ahead of the event mask.
    /// </summary>
    byte _panelId;
    /// <summary>
    /// Written in a one-byte slot right after the panel id.
    /// </summary>
    IPDialerTableEntryEventMask _eventMask;
    /// <summary>
    /// The count on flash comes from PanelFlash.IPDialerTableEntry.MaximumIPReportingTargets, not
    /// from this array's Length.
    /// </summary>
    IPDialerTarget[] _ipDialerTargets;

    /// <summary>
    /// Leaves the target array at its default until Init or Deserialize assigns one.
    /// </summary>
    public IPDialerTableEntry()
    {
    }

    public byte PanelId
    {
      get
      {
        return _panelId;
      }
      set
      {
        _panelId = value;
      }
    }

    public IPDialerTableEntryEventMask EventMask
    {
      get
      {
        return _eventMask;
      }
      set
      {
        _eventMask = value;
      }
    }

    /// <summary>
    /// The setter does not check the array's length against the target count the stream methods
    /// use.
    /// </summary>
    public IPDialerTarget[] IPDialerTargets
    {
      get
      {
        return _ipDialerTargets;
      }
      set
      {
        _ipDialerTargets = value;
      }
    }

    /// <summary>
    /// The targets follow the two header bytes with nothing between them, so the first target
    /// starts at byte 2 of the entry.
    /// </summary>
    public void Serialize(Stream stream)
    {
      Structure.SerializeInt<byte>(stream, _panelId, typeof(byte));
      Structure.SerializeInt<IPDialerTableEntryEventMask>(stream, _eventMask, typeof(byte));
      // Two targets of 145 bytes each, so an entry is 2 + 290 = 292 bytes.
      Structure.SerializeArray<IPDialerTarget>(stream, _ipDialerTargets, 
        PanelFlash.IPDialerTableEntry.MaximumIPReportingTargets);
    }

    /// <summary>
    /// Replaces the target array with the one DeserializeArray returns for the fixed target count,
    /// instead of reading into an existing array.
    /// </summary>
    public void Deserialize(Stream stream)
    {
      _panelId = Structure.DeserializeInt<byte>(stream, typeof(byte));
      _eventMask = Structure.DeserializeInt<IPDialerTableEntryEventMask>(stream, typeof(byte));
      _ipDialerTargets = Structure.DeserializeArray<IPDialerTarget>(stream, 
        PanelFlash.IPDialerTableEntry.MaximumIPReportingTargets);
    }

    /// <summary>
    /// InitFields runs before the array is created, so the array assigned afterwards is the one
    /// that remains.
    /// </summary>
    public void Init()
    {
      Structure.InitFields(this);
      // Two targets, matching the count used on flash.
      IPDialerTargets = Structure.NewArray<IPDialerTarget>(PanelFlash.IPDialerTableEntry.MaximumIPReportingTargets);
    }
  }

  /// <summary>
  /// IP dialer device record: device header, the 16-bit UDP port, then five reporting entries.
  /// </summary>
  sealed class IPDialer : IFlashDeviceRecord, IFlashRecord, IFlashSerializable
  {
    /// <summary>
    /// Five entries of 292 bytes give 1460 bytes after the port.
    /// </summary>
    const int IPReportingTableEntryMax = 5;

    PDeviceFlashHeader _deviceHeader;
    /// <summary>
    /// Record-level port, written between the device header and the table and kept apart from each
    /// target's own UdpPortNumber.
    /// </summary>
    ushort _udpProtocolPort;
    /// <summary>
    /// Serialize writes IPReportingTableEntryMax entries whatever this array's length is.
    /// </summary>
    IPDialerTableEntry[] _ipDialerTables;

    public IPDialer()
    {
    }

    /// <summary>
    /// Forwards to the device header's Header, in the same way as the other device records here.
    /// </summary>
    public FlashHeader Header
    {
      get
      {
        return _deviceHeader.Header;
      }
      set
      {
        _deviceHeader.Header = value;
      }
    }

    public PDeviceFlashHeader DeviceHeader
    {
      get
      {
        return _deviceHeader;
      }
      set
      {
        _deviceHeader = value;
      }
    }

    /// <summary>
    /// A 16-bit unsigned value, written as two bytes straight after the device header.
    /// </summary>
    public ushort UdpProtocolPort
    {
      get
      {
        return _udpProtocolPort;
      }
      set
      {
        _udpProtocolPort = value;
      }
    }

    public IPDialerTableEntry[] IPDialerTables
    {
      get
      {
        return _ipDialerTables;
      }
      set
      {
        _ipDialerTables = value;
      }
    }

    /// <summary>
    /// The header's bytes come first, then two bytes of port, then the entry table, so the table
    /// starts two bytes after the header ends.
    /// </summary>
    public void Serialize(Stream stream)
    {
      _deviceHeader.Serialize(stream);
      // The port comes between the header and the table; its position is part of the layout.
      Structure.SerializeInt<ushort>(stream, _udpProtocolPort, typeof(ushort));
      Structure.SerializeArray<IPDialerTableEntry>(stream, _ipDialerTables, 
        IPReportingTableEntryMax);
    }

    /// <summary>
    /// Reads header, port and table in write order, and the header is a new object rather than the
    /// one DeviceHeader returned before.
    /// </summary>
    public void Deserialize(Stream stream)
    {
      _deviceHeader = new PDeviceFlashHeader();
      _deviceHeader.Deserialize(stream);
      _udpProtocolPort = Structure.DeserializeInt<ushort>(stream, typeof(ushort));
      _ipDialerTables = Structure.DeserializeArray<IPDialerTableEntry>(stream, 
        IPReportingTableEntryMax);
    }

    /// <summary>
    /// InitFields runs first, so the entry array assigned afterwards is what Init leaves in place.
    /// </summary>
    public void Init()
    {
      Structure.InitFields(this);
      // Five entries, matching the count used by Serialize and Deserialize.
      IPDialerTables = Structure.NewArray<IPDialerTableEntry>(IPReportingTableEntryMax);
    }
  }

  /// <summary>
  /// Loop device record: device header followed by 127 point entries.
  /// </summary>
  sealed class SlcLoop : IFlashDeviceRecord, IFlashRecord, IFlashSerializable
  {
    PDeviceFlashHeader _deviceHeader;
    /// <summary>
    /// Point entries for the loop; their count on flash comes from
    /// PanelFlash.SlcLoop.MaximumPointsPerLoop, not from this array's Length.
    /// </summary>
    PointData[] _points;

    public SlcLoop()
    {
    }

    /// <summary>
    /// No storage of its own; reads and writes the Header of the current device header.
    /// </summary>
    public FlashHeader Header
    {
      get
      {
        return _deviceHeader.Header;
      }
      set
      {
        _deviceHeader.Header = value;
      }
    }

    public PDeviceFlashHeader DeviceHeader
    {
      get
      {
        return _deviceHeader;
      }
      set
      {
        _deviceHeader = value;
      }
    }

    public PointData[] Points
    {
      get
      {
        return _points;
      }
      set
      {
        _points = value;
      }
    }

    /// <summary>
    /// The point array follows the header directly, with no count written before it.
    /// </summary>
    public void Serialize(Stream stream)
    {
      _deviceHeader.Serialize(stream);
      // The point count of 127 is fixed by the layout and repeated in Deserialize and Init; all
      // three must agree.
      Structure.SerializeArray<PointData>(stream, _points, 
        PanelFlash.SlcLoop.MaximumPointsPerLoop);
    }

    /// <summary>
    /// Creates a new header and takes the point array that DeserializeArray returns, replacing both
    /// fields.
    /// </summary>
    public void Deserialize(Stream stream)
    {
      _deviceHeader = new PDeviceFlashHeader();
      _deviceHeader.Deserialize(stream);
      _points = Structure.DeserializeArray<PointData>(stream, 
        PanelFlash.SlcLoop.MaximumPointsPerLoop);
    }

    /// <summary>
    /// Allocates the point array after InitFields, using the same constant as the two stream
    /// methods.
    /// </summary>
    public void Init()
    {
      Structure.InitFields(this);
      Points = Structure.NewArray<PointData>(PanelFlash.SlcLoop.MaximumPointsPerLoop);
    }
  }

  /// <summary>
  /// Power supply record with 4 point entries after the device header.
  /// </summary>
  sealed class PowerSupply : IFlashDeviceRecord, IFlashRecord, IFlashSerializable
  {
    PDeviceFlashHeader _deviceHeader;
    /// <summary>
    /// The point count for this supply comes from
    /// PanelFlash.PowerSupply.MaximumPfc6075PowerSupplyPoints.
    /// </summary>
    PointData[] _points;

    public PowerSupply()
    {
    }

    public FlashHeader Header
    {
      get
      {
        return _deviceHeader.Header;
      }
      set
      {
        _deviceHeader.Header = value;
      }
    }

    public PDeviceFlashHeader DeviceHeader
    {
      get
      {
        return _deviceHeader;
      }
      set
      {
        _deviceHeader = value;
      }
    }

    public PointData[] Points
    {
      get
      {
        return _points;
      }
      set
      {
        _points = value;
      }
    }

    /// <summary>
    /// Header first, then the points; the body has the same shape as the other point records, and
    /// only the count constant differs.
    /// </summary>
    public void Serialize(Stream stream)
    {
      _deviceHeader.Serialize(stream);
      Structure.SerializeArray<PointData>(stream, _points, 
        PanelFlash.PowerSupply.MaximumPfc6075PowerSupplyPoints);
    }

    /// <summary>
    /// Every field is replaced, so an earlier header or point array taken from this record is left
    /// unchanged.
    /// </summary>
    public void Deserialize(Stream stream)
    {
      _deviceHeader = new PDeviceFlashHeader();
      _deviceHeader.Deserialize(stream);
      _points = Structure.DeserializeArray<PointData>(stream, 
        PanelFlash.PowerSupply.MaximumPfc6075PowerSupplyPoints);
    }

    /// <summary>
    /// Uses the same count constant as Serialize and Deserialize, so a fresh record already has the
    /// length they expect.
    /// </summary>
    public void Init()
    {
      Structure.InitFields(this);
      Points = Structure.NewArray<PointData>(PanelFlash.PowerSupply.MaximumPfc6075PowerSupplyPoints);
    }
  }

  /// <summary>
  /// Power supply record with 8 point entries after the device header.
  /// </summary>
  sealed class Pfc6006SmpPowerSupply : IFlashDeviceRecord, IFlashRecord, 
    IFlashSerializable
  {
    PDeviceFlashHeader _deviceHeader;
    /// <summary>
    /// The count comes from PanelFlash.Pfc6006SmpPowerSupply.MaximumPfc6006SmpPowerSupplyPoints.
    /// </summary>
    PointData[] _points;

    public Pfc6006SmpPowerSupply()
    {
    }

    public FlashHeader Header
    {
      get
      {
        return _deviceHeader.Header;
      }
      set
      {
        _deviceHeader.Header = value;
      }
    }

    public PDeviceFlashHeader DeviceHeader
    {
      get
      {
        return _deviceHeader;
      }
      set
      {
        _deviceHeader = value;
      }
    }

    public PointData[] Points
    {
      get
      {
        return _points;
      }
      set
      {
        _points = value;
      }
    }

    /// <summary>
    /// The shape matches Psn1000PowerSupply; only the constant that supplies the point count
    /// differs, so changing one constant makes the two layouts diverge.
    /// </summary>
    public void Serialize(Stream stream)
    {
      _deviceHeader.Serialize(stream);
      Structure.SerializeArray<PointData>(stream, _points, 
        PanelFlash.Pfc6006SmpPowerSupply.MaximumPfc6006SmpPowerSupplyPoints);
    }

    /// <summary>
    /// Replaces both the header and the point array rather than reading into existing objects.
    /// </summary>
    public void Deserialize(Stream stream)
    {
      _deviceHeader = new PDeviceFlashHeader();
      _deviceHeader.Deserialize(stream);
      _points = Structure.DeserializeArray<PointData>(stream, 
        PanelFlash.Pfc6006SmpPowerSupply.MaximumPfc6006SmpPowerSupplyPoints);
    }

    /// <summary>
    /// The array length comes from the same constant the stream methods use.
    /// </summary>
    public void Init()
    {
      Structure.InitFields(this);
      Points = Structure.NewArray<PointData>(PanelFlash.Pfc6006SmpPowerSupply.MaximumPfc6006SmpPowerSupplyPoints);
    }
  }

  /// <summary>
  /// Power supply record with 10 point entries after the device header.
  /// </summary>
  sealed class Pfc6500PowerSupply : IFlashDeviceRecord, IFlashRecord, IFlashSerializable
  {
    PDeviceFlashHeader _deviceHeader;
    /// <summary>
    /// The count comes from PanelFlash.Pfc6500PowerSupply.MaximumPfc6500PowerSupplyPoints.
    /// </summary>
    PointData[] _points;

    public Pfc6500PowerSupply()
    {
    }

    public FlashHeader Header
    {
      get
      {
        return _deviceHeader.Header;
      }
      set
      {
        _deviceHeader.Header = value;
      }
    }

    public PDeviceFlashHeader DeviceHeader
    {
      get
      {
        return _deviceHeader;
      }
      set
      {
        _deviceHeader = value;
      }
    }

    public PointData[] Points
    {
      get
      {
        return _points;
      }
      set
      {
        _points = value;
      }
    }

    /// <summary>
    /// Writes the header, then exactly the constant's number of points with no count prefix.
    /// </summary>
    public void Serialize(Stream stream)
    {
      _deviceHeader.Serialize(stream);
      Structure.SerializeArray<PointData>(stream, _points, 
        PanelFlash.Pfc6500PowerSupply.MaximumPfc6500PowerSupplyPoints);
    }

    /// <summary>
    /// The header is created fresh, so an older header from DeviceHeader is not updated.
    /// </summary>
    public void Deserialize(Stream stream)
    {
      _deviceHeader = new PDeviceFlashHeader();
      _deviceHeader.Deserialize(stream);
      _points = Structure.DeserializeArray<PointData>(stream, 
        PanelFlash.Pfc6500PowerSupply.MaximumPfc6500PowerSupplyPoints);
    }

    /// <summary>
    /// Allocates the point array after InitFields, using the same count as the stream methods.
    /// </summary>
    public void Init()
    {
      Structure.InitFields(this);
      Points = Structure.NewArray<PointData>(PanelFlash.Pfc6500PowerSupply.MaximumPfc6500PowerSupplyPoints);
    }
  }

  /// <summary>
  /// Power supply record with 8 point entries after the device header.
  /// </summary>
  sealed class Psn1000PowerSupply : IFlashDeviceRecord, IFlashRecord, IFlashSerializable
  {
    PDeviceFlashHeader _deviceHeader;
    /// <summary>
    /// The count comes from PanelFlash.Psn1000PowerSupply.MaximumPsn1000PowerSupplyPoints.
    /// </summary>
    PointData[] _points;

    public Psn1000PowerSupply()
    {
    }

    public FlashHeader Header
    {
      get
      {
        return _deviceHeader.Header;
      }
      set
      {
        _deviceHeader.Header = value;
      }
    }

    public PDeviceFlashHeader DeviceHeader
    {
      get
      {
        return _deviceHeader;
      }
      set
      {
        _deviceHeader = value;
      }
    }

    public PointData[] Points
    {
      get
      {
        return _points;
      }
      set
      {
        _points = value;
      }
    }

    /// <summary>
    /// The layout matches Pfc6006SmpPowerSupply; only the constant for the point count differs.
    /// </summary>
    public void Serialize(Stream stream)
    {
      _deviceHeader.Serialize(stream);
      Structure.SerializeArray<PointData>(stream, _points, 
        PanelFlash.Psn1000PowerSupply.MaximumPsn1000PowerSupplyPoints);
    }

    /// <summary>
    /// Reads in write order and replaces both fields with newly read values.
    /// </summary>
    public void Deserialize(Stream stream)
    {
      _deviceHeader = new PDeviceFlashHeader();
      _deviceHeader.Deserialize(stream);
      _points = Structure.DeserializeArray<PointData>(stream, 
        PanelFlash.Psn1000PowerSupply.MaximumPsn1000PowerSupplyPoints);
    }

    /// <summary>
    /// Allocates the point array after InitFields, so that array is what remains.
    /// </summary>
    public void Init()
    {
      Structure.InitFields(this);
      Points = Structure.NewArray<PointData>(PanelFlash.Psn1000PowerSupply.MaximumPsn1000PowerSupplyPoints);
    }
  }

  /// <summary>
  /// Driver module record with 54 point entries after the device header.
  /// </summary>
  sealed class Drv50 : IFlashDeviceRecord, IFlashRecord, IFlashSerializable
  {
    PDeviceFlashHeader _deviceHeader;
    /// <summary>
    /// The count comes from the Drv50 type at PanelFlash level, not from this class, so this
    /// record's size changes whenever that constant does.
    /// </summary>
    PointData[] _points;

    public Drv50()
    {
    }

    public FlashHeader Header
    {
      get
      {
        return _deviceHeader.Header;
      }
      set
      {
        _deviceHeader.Header = value;
      }
    }

    public PDeviceFlashHeader DeviceHeader
    {
      get
      {
        return _deviceHeader;
      }
      set
      {
        _deviceHeader = value;
      }
    }

    public PointData[] Points
    {
      get
      {
        return _points;
      }
      set
      {
        _points = value;
      }
    }

    /// <summary>
    /// The point count is taken from PanelFlash.Drv50.MaxPointCount, the same constant Deserialize
    /// and Init use.
    /// </summary>
    public void Serialize(Stream stream)
    {
      _deviceHeader.Serialize(stream);
      Structure.SerializeArray<PointData>(stream, _points, 
        PanelFlash.Drv50.MaxPointCount);
    }

    /// <summary>
    /// The header is a new object, and the point array is whatever DeserializeArray returns.
    /// </summary>
    public void Deserialize(Stream stream)
    {
      _deviceHeader = new PDeviceFlashHeader();
      _deviceHeader.Deserialize(stream);
      _points = Structure.DeserializeArray<PointData>(stream, 
        PanelFlash.Drv50.MaxPointCount);
    }

    /// <summary>
    /// Creates the point array after InitFields, using the same count as the stream methods.
    /// </summary>
    public void Init()
    {
      Structure.InitFields(this);
      Points = Structure.NewArray<PointData>(PanelFlash.Drv50.MaxPointCount);
    }
  }

  /// <summary>
  /// Relay module record with 5 point entries after the device header.
  /// </summary>
  sealed class Rly5 : IFlashDeviceRecord, IFlashRecord, IFlashSerializable
  {
    PDeviceFlashHeader _deviceHeader;
    /// <summary>
    /// As with Drv50, the count comes from the PanelFlash-level Rly5 type rather than from this
    /// class.
    /// </summary>
    PointData[] _points;

    public Rly5()
    {
    }

    public FlashHeader Header
    {
      get
      {
        return _deviceHeader.Header;
      }
      set
      {
        _deviceHeader.Header = value;
      }
    }

    public PDeviceFlashHeader DeviceHeader
    {
      get
      {
        return _deviceHeader;
      }
      set
      {
        _deviceHeader = value;
      }
    }

    public PointData[] Points
    {
      get
      {
        return _points;
      }
      set
      {
        _points = value;
      }
    }

    /// <summary>
    /// The points follow the header directly; the count comes from PanelFlash.Rly5.MaxPointCount.
    /// </summary>
    public void Serialize(Stream stream)
    {
      _deviceHeader.Serialize(stream);
      Structure.SerializeArray<PointData>(stream, _points, 
        PanelFlash.Rly5.MaxPointCount);
    }

    /// <summary>
    /// Reads header and points in write order, replacing both fields.
    /// </summary>
    public void Deserialize(Stream stream)
    {
      _deviceHeader = new PDeviceFlashHeader();
      _deviceHeader.Deserialize(stream);
      _points = Structure.DeserializeArray<PointData>(stream, 
        PanelFlash.Rly5.MaxPointCount);
    }

    /// <summary>
    /// Allocates the point array after InitFields, matching the count the stream methods use.
    /// </summary>
    public void Init()
    {
      Structure.InitFields(this);
      Points = Structure.NewArray<PointData>(PanelFlash.Rly5.MaxPointCount);
    }
  }

  /// <summary>
  /// LED module record with 48 point entries after the device header.
  /// </summary>
  sealed class Led16 : IFlashDeviceRecord, IFlashRecord, IFlashSerializable
  {
    PDeviceFlashHeader _deviceHeader;
    /// <summary>
    /// The count comes from the PanelFlash-level Led16 type, shared with the stream methods and
    /// Init.
    /// </summary>
    PointData[] _points;

    public Led16()
    {
    }

    public FlashHeader Header
    {
      get
      {
        return _deviceHeader.Header;
      }
      set
      {
        _deviceHeader.Header = value;
      }
    }

    public PDeviceFlashHeader DeviceHeader
    {
      get
      {
        return _deviceHeader;
      }
      set
      {
        _deviceHeader = value;
      }
    }

    public PointData[] Points
    {
      get
      {
        return _points;
      }
      set
      {
        _points = value;
      }
    }

    /// <summary>
    /// Header first, then the points, with no count or marker between them.
    /// </summary>
    public void Serialize(Stream stream)
    {
      _deviceHeader.Serialize(stream);
      // The same count of 48 appears in Deserialize and Init; changing only one of them breaks the
      // round trip.
      Structure.SerializeArray<PointData>(stream, _points, 
        PanelFlash.Led16.MaxPointCount);
    }

    /// <summary>
    /// Creates a new header before reading, so a header obtained earlier through DeviceHeader is
    /// not updated.
    /// </summary>
    public void Deserialize(Stream stream)
    {
      _deviceHeader = new PDeviceFlashHeader();
      _deviceHeader.Deserialize(stream);
      _points = Structure.DeserializeArray<PointData>(stream, 
        PanelFlash.Led16.MaxPointCount);
    }

    /// <summary>
    /// The array is assigned after InitFields, so the Led16 point count decides its length.
    /// </summary>
    public void Init()
    {
      Structure.InitFields(this);
      Points = Structure.NewArray<PointData>(PanelFlash.Led16.MaxPointCount);
    }
  }
}
