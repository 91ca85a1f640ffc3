/*
 * Holds the panel-wide options record and moves it to and from a stream as one fixed sequence. The
 * sequence is the flash header, five extended-length text fields, scalar options each given a one-
 * or two-byte width, TotalHolidayCount holiday dates, a work-week byte, three times of day, two
 * DST dates and an idle message. Fields are declared in the same order they appear on the stream.
 * Init prepares a fresh record, and Deserialize overwrites every field, replacing each nested
 * object with a new instance.
 */
using System;
using System.IO;

namespace Fenrevel.Panels.Configuration.PanelFlash.Gen1
{
    internal sealed class SystemOptions : IFlashRecord
    {
        /// <summary>
        /// Written first, so the record starts with its header; Deserialize always builds a new
        /// FlashHeader here before reading into it.
        /// </summary>
        private FlashHeader _header;

        /// <summary>
        /// A string of length 40 - string is missing a NULL terminator
        /// </summary>
        private string _remoteAccessUsername;

        /// <summary>
        /// A string of length 40 - string is missing a NULL terminator
        /// </summary>
        private string _remoteAccessPassword;

        /// <summary>
        /// A string of length 40 - string is missing a NULL terminator
        /// </summary>
        private string _panelName;

        /// <summary>
        /// A string of length 40 - string is missing a NULL terminator
        /// </summary>
        private string _defaultOutgoingEmailAddress;

        /// <summary>
        /// A string of length 40 - string is missing a NULL terminator
        /// </summary>
        private string _defaultOutgoingPhoneNumber;

        /// <summary>
        /// Takes two bytes on the stream, while the display and blink options that follow take one
        /// byte each.
        /// </summary>
        private SystemOptionFlags _systemOptionFlags;

        private SystemDisplayOption _displayOption;

        private SlcBlinkOption _slcBlinkOption;

        // time zone UTC offset table starting at 11h00 time zone, 12h00 time zone, . . . ,23h00 time zone, 24h00 time
        // zone, 1h00 time zone, 2h00, . . . 9h00, 10h00
        private byte _timeZone;

        /// <summary>
        /// This byte and the water-flow delay after it are kept as raw one-byte values with no
        /// conversion in this class, so each is limited to 0 to 255.
        /// </summary>
        private byte _alarmVerificationTime;

        private byte _waterFlowDelay;

        /// <summary>
        /// Two-byte delays, 0 to 65535 each, written with the AC report delay first and the low-AC
        /// door holder delay second.
        /// </summary>
        private ushort _acReportDelay;

        private ushort _lowAcDoorHolderDelay;

        /// <summary>
        /// Serialize and Deserialize both pass TotalHolidayCount for this array, and Init fills it
        /// with Structure.NewArray for that same count.
        /// </summary>
        private Date[] _holidaySchedules;

        // binary flags - which days of week are normal work week (1 = work week, 0 = weekend)
        private byte _workWeek;

        // military time (hour:minute)
        private TimeOfDay _nightStart;

        // military time (hour:minute)
        private TimeOfDay _nightEnd;

        // military time (hour:minute)
        private TimeOfDay _autoTestTime;
        /// <summary>
        /// The start and end DST dates come after the three times of day and just before the idle
        /// message in stream order.
        /// </summary>
        private DstDate _dstStartDate;
        private DstDate _dstEndDate;

        /// <summary>
        /// A string of length 16 - string is missing a NULL terminator
        /// </summary>
        private string _systemIdleMessage;
        public FlashHeader Header
        {
            get => _header;
            set => _header = value;
        }

        public string RemoteAccessUsername
        {
            get => _remoteAccessUsername;
            set => _remoteAccessUsername = value;
        }

        public string RemoteAccessPassword
        {
            get => _remoteAccessPassword;
            set => _remoteAccessPassword = value;
        }

        public string PanelName
        {
            get => _panelName;
            set => _panelName = value;
        }

        public string DefaultOutgoingEmailAddress
        {
            get => _defaultOutgoingEmailAddress;
            set => _defaultOutgoingEmailAddress = value;
        }

        public string DefaultOutgoingPhoneNumber
        {
            get => _defaultOutgoingPhoneNumber;
            set => _defaultOutgoingPhoneNumber = value;
        }

        public SystemOptionFlags SystemOptionFlags
        {
            get => _systemOptionFlags;
            set => _systemOptionFlags = value;
        }

        public SystemDisplayOption DisplayOption
        {
            get => _displayOption;
            set => _displayOption = value;
        }

        public SlcBlinkOption SlcBlinkOption
        {
            get => _slcBlinkOption;
            set => _slcBlinkOption = value;
        }

        public byte TimeZone
        {
            get => _timeZone;
            set => _timeZone = value;
        }

        public byte AlarmVerificationTime
        {
            get => _alarmVerificationTime;
            set => _alarmVerificationTime = value;
        }

        public byte WaterFlowDelay
        {
            get => _waterFlowDelay;
            set => _waterFlowDelay = value;
        }

        public ushort AcReportDelay
        {
            get => _acReportDelay;
            set => _acReportDelay = value;
        }

        public ushort LowAcDoorHolderDelay
        {
            get => _lowAcDoorHolderDelay;
            set => _lowAcDoorHolderDelay = value;
        }

        /// <summary>
        /// The setter stores the caller's array itself, so later changes the caller makes to that
        /// array show up in the next Serialize.
        /// </summary>
        public Date[] HolidaySchedules
        {
            get => _holidaySchedules;
            set => _holidaySchedules = value;
        }

        public byte WorkWeek
        {
            get => _workWeek;
            set => _workWeek = value;
        }

        public TimeOfDay NightStart
        {
            get => _nightStart;
            set => _nightStart = value;
        }

        public TimeOfDay NightEnd
        {
            get => _nightEnd;
            set => _nightEnd = value;
        }

        public TimeOfDay AutoTestTime
        {
            get => _autoTestTime;
            set => _autoTestTime = value;
        }

        public DstDate DstStartDate
        {
            get => _dstStartDate;
            set => _dstStartDate = value;
        }

        public DstDate DstEndDate
        {
            get => _dstEndDate;
            set => _dstEndDate = value;
        }

        public string SystemIdleMessage
        {
            get => _systemIdleMessage;
            set => _systemIdleMessage = value;
        }

        /// <summary>
        /// Calls Serialize directly on the header, the three times of day and both DST dates, so
        /// all five must be non-null first. Deserialize sets all five; beyond InitFields, Init
        /// itself assigns only the holiday array.
        /// </summary>
        public void Serialize(Stream stream)
        {
            _header.Serialize(stream);
            Structure.SerializeString(stream, _remoteAccessUsername, PanelFlash.SystemOptions.ExtendedTextLength);
            Structure.SerializeString(stream, _remoteAccessPassword, PanelFlash.SystemOptions.ExtendedTextLength);
            Structure.SerializeString(stream, _panelName, PanelFlash.SystemOptions.ExtendedTextLength);
            Structure.SerializeString(stream, _defaultOutgoingEmailAddress, PanelFlash.SystemOptions.ExtendedTextLength);
            Structure.SerializeString(stream, _defaultOutgoingPhoneNumber, PanelFlash.SystemOptions.ExtendedTextLength);
            // From here on, each value is passed with a stream width, and Deserialize must name
            // the same width for the same field; the flags, for example, are ushort on both sides.
            Structure.SerializeInt(stream, _systemOptionFlags, typeof(ushort));
            Structure.SerializeInt(stream, _displayOption, typeof(byte));
            Structure.SerializeInt(stream, _slcBlinkOption, typeof(byte));
            Structure.SerializeInt(stream, _timeZone, typeof(byte));
            Structure.SerializeInt(stream, _alarmVerificationTime, typeof(byte));
            Structure.SerializeInt(stream, _waterFlowDelay, typeof(byte));
            Structure.SerializeInt(stream, _acReportDelay, typeof(ushort));
            Structure.SerializeInt(stream, _lowAcDoorHolderDelay, typeof(ushort));
            // Passes TotalHolidayCount as the count, not the array's own Length.
            Structure.SerializeArray(stream, _holidaySchedules, PanelFlash.SystemOptions.TotalHolidayCount);
            Structure.SerializeInt(stream, _workWeek, typeof(byte));
            _nightStart.Serialize(stream);
            _nightEnd.Serialize(stream);
            _autoTestTime.Serialize(stream);
            _dstStartDate.Serialize(stream);
            _dstEndDate.Serialize(stream);
            // The idle message uses IdleMessageLength, a length kept separate from the
            // ExtendedTextLength of the other five text fields.
            Structure.SerializeString(stream, _systemIdleMessage, PanelFlash.SystemOptions.IdleMessageLength);
        }

        /// <summary>
        /// Reads fields in exactly the order Serialize writes them. Each nested value gets a new
        /// header, time or date object instead of reusing the existing one, so objects taken from
        /// the getters beforehand no longer belong to this record.
        /// </summary>
        public void Deserialize(Stream stream)
        {
            _header = new FlashHeader();
            _header.Deserialize(stream);
            _remoteAccessUsername = Structure.DeserializeString(stream, PanelFlash.SystemOptions.ExtendedTextLength);
            _remoteAccessPassword = Structure.DeserializeString(stream, PanelFlash.SystemOptions.ExtendedTextLength);
            _panelName = Structure.DeserializeString(stream, PanelFlash.SystemOptions.ExtendedTextLength);
            _defaultOutgoingEmailAddress = Structure.DeserializeString(stream, PanelFlash.SystemOptions.ExtendedTextLength);
            _defaultOutgoingPhoneNumber = Structure.DeserializeString(stream, PanelFlash.SystemOptions.ExtendedTextLength);
            _systemOptionFlags = Structure.DeserializeInt<SystemOptionFlags>(stream, typeof(ushort));
            _displayOption = Structure.DeserializeInt<SystemDisplayOption>(stream, typeof(byte));
            _slcBlinkOption = Structure.DeserializeInt<SlcBlinkOption>(stream, typeof(byte));
            _timeZone = Structure.DeserializeInt<byte>(stream, typeof(byte));
            _alarmVerificationTime = Structure.DeserializeInt<byte>(stream, typeof(byte));
            _waterFlowDelay = Structure.DeserializeInt<byte>(stream, typeof(byte));
            _acReportDelay = Structure.DeserializeInt<ushort>(stream, typeof(ushort));
            _lowAcDoorHolderDelay = Structure.DeserializeInt<ushort>(stream, typeof(ushort));
            // The array returned by DeserializeArray replaces whatever array reference the record
            // held before.
            _holidaySchedules = Structure.DeserializeArray<Date>(stream, PanelFlash.SystemOptions.TotalHolidayCount);
            _workWeek = Structure.DeserializeInt<byte>(stream, typeof(byte));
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
            _systemIdleMessage = Structure.DeserializeString(stream, PanelFlash.SystemOptions.IdleMessageLength);
        }
        
        /// <summary>
        /// Runs InitFields first and only then assigns the holiday array, so the array set here is
        /// the one kept, whatever InitFields did to that field.
        /// </summary>
        public void Init()
        {
            Structure.InitFields(this);
            HolidaySchedules = Structure.NewArray<Date>(PanelFlash.SystemOptions.TotalHolidayCount);
        }
    }
}
