/*
 * Maps the panel's system options record to and from a flash stream as one fixed sequence: the
 * FlashHeader, text fields, option flags and delays, fifty holiday dates, schedule times and DST
 * dates, the idle message, network settings and reserved words. Serialize and Deserialize walk the
 * fields in the same order, so that order is the binary layout and the two methods must change
 * together. Deserialize builds new nested objects before reading into them, while Serialize uses
 * the ones already in place, so these must exist before a write. Init calls Structure.InitFields
 * and then allocates the holiday array.
 */
using System.IO;

namespace Fenrevel.Panels.Configuration.PanelFlash;

/// <summary>
/// Represents the System Options of the MXP and MXL Panels.
/// </summary>
public sealed class SystemOptions : IFlashRecord
{
    /// <summary>
    /// Number of Date entries in HolidaySchedules. Init allocates this many, Serialize passes it as
    /// the array count and Deserialize reads the same count back, so changing it shifts every field
    /// after the holidays.
    /// </summary>
    public const int TotalHolidayCount = 50;
    /// <summary>
    /// Length passed for SystemIdleMessage in both directions. It is shorter than the 41 used for
    /// the other text fields.
    /// </summary>
    public const int IdleMessageLength = 17;
    /// <summary>
    /// Count of ushort values written and read for ReservedBytes, the last item in the layout.
    /// </summary>
    public const int ReservedSize = 4;
    /// <summary>
    /// Length passed for the five text fields at the start of the record and for both SNTP server
    /// names, seven fields in all.
    /// </summary>
    public const int ExtendedTextLength = 41;

    /// <summary>
    /// Written and read before any other field. Deserialize replaces it with a new FlashHeader each
    /// time.
    /// </summary>
    private FlashHeader _header;
    private string _remoteAccessUsername;
    private string _remoteAccessPassword;
    private string _panelName;
    private string _defaultOutgoingEmailAddress;
    private string _defaultOutgoingPhoneNumber;
    private SystemOptionFlags _systemOptionFlags;
    private SystemDisplayOption _displayOption;
    private SlcBlinkOption _slcBlinkOption;
    private byte _timeZone;
    private byte _alarmVerificationTime;
    private byte _waterFlowDelay;
    private ushort _acReportDelay;
    private ushort _lowAcDoorHolderDelay;
    /// <summary>
    /// Holds TotalHolidayCount entries after Init or Deserialize. Each Date writes its month and
    /// then its day, both with an sbyte width.
    /// </summary>
    private Date[] _holidaySchedules;
    private byte _workWeek;
    private TimeOfDay _nightStart;
    private TimeOfDay _nightEnd;
    private TimeOfDay _autoTestTime;
    private DstDate _dstStartDate;
    private DstDate _dstEndDate;
    private string _systemIdleMessage;
    private SystemFlags _systemFlags;
    private string _sntpServerOne;
    private string _sntpServerTwo;
    private ushort _databaseVersion;
    private byte _networkId;
    private byte _panelId;
    /// <summary>
    /// Serialized with a uint width, the only field in this record that uses one.
    /// </summary>
    private uint _lastUpdateTime;
    private ushort[] _reservedBytes;

    /// <summary>
    /// Header for a SystemOptions record.
    /// </summary>
    public FlashHeader Header
    {
        get { return _header; }
        set { _header = value; }
    }

    /// <summary>
    /// Username for the SystemOptions record.
    /// </summary>
    public string RemoteAccessUsername
    {
        get { return _remoteAccessUsername; }
        set { _remoteAccessUsername = value; }
    }

    /// <summary>
    /// Password for the SystemOptions record.
    /// </summary>
    public string RemoteAccessPassword
    {
        get { return _remoteAccessPassword; }
        set { _remoteAccessPassword = value; }
    }

    /// <summary>
    /// PanelName for the SystemOptions record.
    /// </summary>
    public string PanelName
    {
        get { return _panelName; }
        set { _panelName = value; }
    }

    public string DefaultOutgoingEmailAddress
    {
        get { return _defaultOutgoingEmailAddress; }
        set { _defaultOutgoingEmailAddress = value; }
    }

    public string DefaultOutgoingPhoneNumber
    {
        get { return _defaultOutgoingPhoneNumber; }
        set { _defaultOutgoingPhoneNumber = value; }
    }

    public SystemOptionFlags SystemOptionFlags
    {
        get { return _systemOptionFlags; }
        set { _systemOptionFlags = value; }
    }

    public SystemDisplayOption DisplayOption
    {
        get { return _displayOption; }
        set { _displayOption = value; }
    }

    public SlcBlinkOption SlcBlinkOption
    {
        get { return _slcBlinkOption; }
        set { _slcBlinkOption = value; }
    }

    public byte TimeZone
    {
        get { return _timeZone; }
        set { _timeZone = value; }
    }

    public byte AlarmVerificationTime
    {
        get { return _alarmVerificationTime; }
        set { _alarmVerificationTime = value; }
    }

    public byte WaterFlowDelay
    {
        get { return _waterFlowDelay; }
        set { _waterFlowDelay = value; }
    }

    public ushort AcReportDelay
    {
        get { return _acReportDelay; }
        set { _acReportDelay = value; }
    }

    public ushort LowAcDoorHolderDelay
    {
        get { return _lowAcDoorHolderDelay; }
        set { _lowAcDoorHolderDelay = value; }
    }

    public Date[] HolidaySchedules
    {
        get { return _holidaySchedules; }
        set { _holidaySchedules = value; }
    }

    public byte WorkWeek
    {
        get { return _workWeek; }
        set { _workWeek = value; }
    }

    public TimeOfDay NightStart
    {
        get { return _nightStart; }
        set { _nightStart = value; }
    }

    public TimeOfDay NightEnd
    {
        get { return _nightEnd; }
        set { _nightEnd = value; }
    }

    public TimeOfDay AutoTestTime
    {
        get { return _autoTestTime; }
        set { _autoTestTime = value; }
    }

    public DstDate DstStartDate
    {
        get { return _dstStartDate; }
        set { _dstStartDate = value; }
    }

    public DstDate DstEndDate
    {
        get { return _dstEndDate; }
        set { _dstEndDate = value; }
    }

    public string SystemIdleMessage
    {
        get { return _systemIdleMessage; }
        set { _systemIdleMessage = value; }
    }

    public SystemFlags SystemFlags
    {
        get { return _systemFlags; }
        set { _systemFlags = value; }
    }

    public string SntpServerOne
    {
        get { return _sntpServerOne; }
        set { _sntpServerOne = value; }
    }

    public string SntpServerTwo
    {
        get { return _sntpServerTwo; }
        set { _sntpServerTwo = value; }
    }

    public ushort DatabaseVersion
    {
        get { return _databaseVersion; }
        set { _databaseVersion = value; }
    }

    public byte NetworkId
    {
        get { return _networkId; }
        set { _networkId = value; }
    }

    public byte PanelId
    {
        get { return _panelId; }
        set { _panelId = value; }
    }

    public uint LastUpdateTime
    {
        get { return _lastUpdateTime; }
        set { _lastUpdateTime = value; }
    }

    public ushort[] ReservedBytes
    {
        get { return _reservedBytes; }
        set { _reservedBytes = value; }
    }

    #region IFlashSerializable Members

    /// <summary>
    /// Serializes the Fenrevel.Panels.Configuration.PanelFlash.SystemOptions object to Stream.
    /// </summary>
    /// <param name="stream">A System.IO.Stream specifying which stream the Fenrevel.Panels.Configuration.PanelFlash.SystemOptions object will be serialized to.</param>
    public void Serialize(Stream stream)
    {
        // Write order is the layout. Every step here has a matching read at the same position in
        // Deserialize, so adding, removing or reordering a field here needs the same change there,
        // or every later field is read at the wrong place.
        _header.Serialize(stream);
        // The five text fields go out back to back, each with ExtendedTextLength.
        Structure.SerializeString(stream, _remoteAccessUsername, ExtendedTextLength);
        Structure.SerializeString(stream, _remoteAccessPassword, ExtendedTextLength);
        Structure.SerializeString(stream, _panelName, ExtendedTextLength);
        Structure.SerializeString(stream, _defaultOutgoingEmailAddress, ExtendedTextLength);
        Structure.SerializeString(stream, _defaultOutgoingPhoneNumber, ExtendedTextLength);
        // Each integer field carries an explicit width. The option flags and the two delays after
        // the byte group use ushort, and the five values in between use byte.
        Structure.SerializeInt(stream, _systemOptionFlags, typeof(ushort));
        Structure.SerializeInt(stream, _displayOption, typeof(byte));
        Structure.SerializeInt(stream, _slcBlinkOption, typeof(byte));
        Structure.SerializeInt(stream, _timeZone, typeof(byte));
        Structure.SerializeInt(stream, _alarmVerificationTime, typeof(byte));
        Structure.SerializeInt(stream, _waterFlowDelay, typeof(byte));
        Structure.SerializeInt(stream, _acReportDelay, typeof(ushort));
        Structure.SerializeInt(stream, _lowAcDoorHolderDelay, typeof(ushort));
        // Writes TotalHolidayCount entries, the same count that Deserialize reads back.
        Structure.SerializeArray(stream, _holidaySchedules, TotalHolidayCount);
        Structure.SerializeInt(stream, _workWeek, typeof(byte));
        // The three TimeOfDay values and the two DstDate values serialize themselves, in night
        // start, night end, auto test, DST start, DST end order. If any of these fields is null,
        // the call throws a NullReferenceException.
        _nightStart.Serialize(stream);
        _nightEnd.Serialize(stream);
        _autoTestTime.Serialize(stream);
        _dstStartDate.Serialize(stream);
        _dstEndDate.Serialize(stream);
        // The idle message uses the shorter IdleMessageLength rather than ExtendedTextLength.
        Structure.SerializeString(stream, _systemIdleMessage, IdleMessageLength);
        Structure.SerializeInt(stream, _systemFlags, typeof(ushort));
        Structure.SerializeString(stream, _sntpServerOne, ExtendedTextLength);
        Structure.SerializeString(stream, _sntpServerTwo, ExtendedTextLength);
        Structure.SerializeInt(stream, _databaseVersion, typeof(ushort));
        Structure.SerializeInt(stream, _networkId, typeof(byte));
        Structure.SerializeInt(stream, _panelId, typeof(byte));
        Structure.SerializeInt(stream, _lastUpdateTime, typeof(uint));
        // The record ends with ReservedSize ushort values.
        Structure.SerializeIntArray(stream, _reservedBytes, ReservedSize, typeof(ushort));
    }

    /// <summary>
    /// Deserializes the Fenrevel.Panels.Configuration.PanelFlash.SystemOptions object from Stream.
    /// </summary>
    public void Deserialize(Stream stream)
    {
        // Each nested object is created fresh before it reads itself from the stream. After this
        // call, an object a caller got from an earlier read is no longer the one stored here.
        _header = new FlashHeader();
        _header.Deserialize(stream);
        _remoteAccessUsername = Structure.DeserializeString(stream, ExtendedTextLength);
        _remoteAccessPassword = Structure.DeserializeString(stream, ExtendedTextLength);
        _panelName = Structure.DeserializeString(stream, ExtendedTextLength);
        _defaultOutgoingEmailAddress = Structure.DeserializeString(stream, ExtendedTextLength);
        _defaultOutgoingPhoneNumber = Structure.DeserializeString(stream, ExtendedTextLength);
        _systemOptionFlags = Structure.DeserializeInt<SystemOptionFlags>(stream, typeof(ushort));
        _displayOption = Structure.DeserializeInt<SystemDisplayOption>(stream, typeof(byte));
        _slcBlinkOption = Structure.DeserializeInt<SlcBlinkOption>(stream, typeof(byte));
        _timeZone = Structure.DeserializeInt<byte>(stream, typeof(byte));
        _alarmVerificationTime = Structure.DeserializeInt<byte>(stream, typeof(byte));
        _waterFlowDelay = Structure.DeserializeInt<byte>(stream, typeof(byte));
        _acReportDelay = Structure.DeserializeInt<ushort>(stream, typeof(ushort));
        _lowAcDoorHolderDelay = Structure.DeserializeInt<ushort>(stream, typeof(ushort));
        // Reads TotalHolidayCount Date entries, matching the count used by Serialize and Init.
        _holidaySchedules = Structure.DeserializeArray<Date>(stream, TotalHolidayCount);
        _workWeek = Structure.DeserializeInt<byte>(stream, typeof(byte));
        // Created and read in the same order that Serialize writes them. Each Deserialize call
        // reads its own part of the stream before the next object starts.
        _nightStart = new TimeOfDay();
        _nightStart.Deserialize(stream);
        _nightEnd = new TimeOfDay();
        _nightEnd.Deserialize(stream);
        _autoTestTime = new TimeOfDay();
        _autoTestTime.Deserialize(stream);
        _dstStartDate = new DstDate();
        _dstStartDate.Deserialize(stream);
        _dstEndDate = new DstDate();
        _dstEndDate.Deserialize(stream);
        // Read with IdleMessageLength. Reading it with ExtendedTextLength would misalign the flags
        // and everything after them.
        _systemIdleMessage = Structure.DeserializeString(stream, IdleMessageLength);
        _systemFlags = Structure.DeserializeInt<SystemFlags>(stream, typeof(ushort));
        _sntpServerOne = Structure.DeserializeString(stream, ExtendedTextLength);
        _sntpServerTwo = Structure.DeserializeString(stream, ExtendedTextLength);
        _databaseVersion = Structure.DeserializeInt<ushort>(stream, typeof(ushort));
        _networkId = Structure.DeserializeInt<byte>(stream, typeof(byte));
        _panelId = Structure.DeserializeInt<byte>(stream, typeof(byte));
        // The uint width here must match Serialize, or the reserved values that follow are read
        // from the wrong place.
        _lastUpdateTime = Structure.DeserializeInt<uint>(stream, typeof(uint));
        _reservedBytes = Structure.DeserializeIntArray<ushort>(stream, ReservedSize, typeof(ushort));
    }

    /// <summary>
    /// Initializes the fields in the Fenrevel.Panels.Configuration.PanelFlash.SystemOptions object.
    /// </summary>
    public void Init()
    {
        // Runs first, so the assignment below replaces whatever InitFields leaves in
        // HolidaySchedules.
        Structure.InitFields(this);
        // Allocates exactly TotalHolidayCount Date entries through Structure.NewArray.
        HolidaySchedules = Structure.NewArray<Date>(TotalHolidayCount);
    }

    #endregion
}
