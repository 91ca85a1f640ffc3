/*
 * Defines one fixed-width zone entry, the element type of the zone table that Zone reads and
 * writes 1504 times in a row. Serialize writes each field through the Structure helpers at a set
 * width, narrowing enums and byte fields to one byte and the two 16-bit timers to two. Deserialize
 * reads the same sequence and assigns every field, so a read needs no Init first. Init is for
 * records built in code, giving each field its default through Structure.InitFields.
 */
using System;
using System.IO;

namespace Fenrevel.Panels.Configuration.PanelFlash.Gen1
{
    /// <summary>
    /// One zone entry, 40 bytes on disk: a 21-byte name, eleven one-byte settings, then the timers
    /// and the two output pattern bytes.
    /// </summary>
    internal sealed class ZoneData : IFlashSerializable
    {
        /// <summary>
        /// A string of length 20 - string is missing a NULL terminator.
        /// </summary>
        private string _name;

        /// <summary>
        /// Sits at byte offset 21, straight after the 21-byte name, and is stored as a single byte.
        /// </summary>
        private ZoneStyle _zoneStyle;

        private AbortSwitchStyle _abortSwitchStyle;

        /// <summary>
        /// Stored as one byte, so only the low eight bits of the flags have a place on disk.
        /// </summary>
        private ZoneFlags _flags;

        private byte _alarmCount;

        private byte _daySensitivity;

        private byte _nightSensitivity;

        private byte _heatSensitivity;

        private byte _comboHeatSensitivity;

        private byte _preDischargeTimer;

        private byte _manualReleaseDischargeTimer;

        /// <summary>
        /// Offset 31, the last of the eleven one-byte settings that run from offset 21 to 31.
        /// </summary>
        private byte _soakTime;

        /// <summary>
        /// One of the two 16-bit timers; the other timers are single bytes.
        /// </summary>
        private ushort _autoSilenceTimer;

        /// <summary>
        /// Offset 34, after the two-byte auto-silence timer at offsets 32 and 33.
        /// </summary>
        private byte _autoUnsilenceTimer;

        /// <summary>
        /// Offset 35, the last one-byte timer before the 16-bit restore delay at offsets 36 and 37.
        /// </summary>
        private byte _silenceInhibitTimer;

        /// <summary>
        /// 16 bits on disk.
        /// </summary>
        private ushort _restoreDelayTimer;

        /// <summary>
        /// Offset 38; both output patterns share one enum type but are separate one-byte fields.
        /// </summary>
        private ZoneOutputPattern _preDischargeOutputPattern;
        /// <summary>
        /// Offset 39, the final byte of the 40-byte entry.
        /// </summary>
        private ZoneOutputPattern _outputPattern;

        /// <summary>
        /// A string of length 20 - string is missing a NULL terminator.
        /// </summary>
        public string Name
        {
            get => _name;
            set => _name = value;
        }

        public ZoneStyle ZoneStyle
        {
            get => _zoneStyle;
            set => _zoneStyle = value;
        }

        public AbortSwitchStyle AbortSwitchStyle
        {
            get => _abortSwitchStyle;
            set => _abortSwitchStyle = value;
        }

        public ZoneFlags Flags
        {
            get => _flags;
            set => _flags = value;
        }

        public byte AlarmCount
        {
            get => _alarmCount;
            set => _alarmCount = value;
        }

        public byte DaySensitivity
        {
            get => _daySensitivity;
            set => _daySensitivity = value;
        }

        public byte NightSensitivity
        {
            get => _nightSensitivity;
            set => _nightSensitivity = value;
        }

        public byte HeatSensitivity
        {
            get => _heatSensitivity;
            set => _heatSensitivity = value;
        }

        public byte ComboHeatSensitivity
        {
            get => _comboHeatSensitivity;
            set => _comboHeatSensitivity = value;
        }

        public byte PreDischargeTimer
        {
            get => _preDischargeTimer;
            set => _preDischargeTimer = value;
        }

        public byte ManualReleaseDischargeTimer
        {
            get => _manualReleaseDischargeTimer;
            set => _manualReleaseDischargeTimer = value;
        }

        public byte SoakTime
        {
            get => _soakTime;
            set => _soakTime = value;
        }

        /// <summary>
        /// Holds up to 65535 on disk, where the one-byte timers hold at most 255.
        /// </summary>
        public ushort AutoSilenceTimer
        {
            get => _autoSilenceTimer;
            set => _autoSilenceTimer = value;
        }

        public byte AutoUnsilenceTimer
        {
            get => _autoUnsilenceTimer;
            set => _autoUnsilenceTimer = value;
        }

        public byte SilenceInhibitTimer
        {
            get => _silenceInhibitTimer;
            set => _silenceInhibitTimer = value;
        }

        /// <summary>
        /// Two bytes on disk, so values up to 65535 are written whole.
        /// </summary>
        public ushort RestoreDelayTimer
        {
            get => _restoreDelayTimer;
            set => _restoreDelayTimer = value;
        }

        public ZoneOutputPattern PreDischargeOutputPattern
        {
            get => _preDischargeOutputPattern;
            set => _preDischargeOutputPattern = value;
        }

        public ZoneOutputPattern OutputPattern
        {
            get => _outputPattern;
            set => _outputPattern = value;
        }


        /// <summary>
        /// Field order and widths here are the on-disk layout; any change must be made in
        /// Deserialize too, and changes the size of every zone.
        /// </summary>
        public void Serialize(Stream stream)
        {
            // 21 bytes: 20 characters plus a terminator byte.
            Structure.SerializeString(stream, _name, PanelFlash.ZoneData.StandardTextLength);
            // The single-byte fields from here to the soak time must stay in this order; swapping
            // two of them swaps their values on the next read without changing the size.
            Structure.SerializeInt(stream, _zoneStyle, typeof(byte));
            Structure.SerializeInt(stream, _abortSwitchStyle, typeof(byte));
            Structure.SerializeInt(stream, _flags, typeof(byte));
            Structure.SerializeInt(stream, _alarmCount, typeof(byte));
            Structure.SerializeInt(stream, _daySensitivity, typeof(byte));
            Structure.SerializeInt(stream, _nightSensitivity, typeof(byte));
            Structure.SerializeInt(stream, _heatSensitivity, typeof(byte));
            Structure.SerializeInt(stream, _comboHeatSensitivity, typeof(byte));
            Structure.SerializeInt(stream, _preDischargeTimer, typeof(byte));
            Structure.SerializeInt(stream, _manualReleaseDischargeTimer, typeof(byte));
            Structure.SerializeInt(stream, _soakTime, typeof(byte));
            // 2 bytes, between the one-byte soak time and the one-byte auto-unsilence timer.
            Structure.SerializeInt(stream, _autoSilenceTimer, typeof(ushort));
            Structure.SerializeInt(stream, _autoUnsilenceTimer, typeof(byte));
            Structure.SerializeInt(stream, _silenceInhibitTimer, typeof(byte));
            // Two bytes at offsets 36 and 37, matching the ushort read in Deserialize.
            Structure.SerializeInt(stream, _restoreDelayTimer, typeof(ushort));
            // Each output pattern is written as one byte, closing the entry at offset 39.
            Structure.SerializeInt(stream, _preDischargeOutputPattern, typeof(byte));
            Structure.SerializeInt(stream, _outputPattern, typeof(byte));
        }

        /// <summary>
        /// Reads the fields in the same order and widths that Serialize writes them.
        /// </summary>
        public void Deserialize(Stream stream)
        {
            _name = Structure.DeserializeString(stream, PanelFlash.ZoneData.StandardTextLength);
            // The stored byte becomes the enum value as read, with no check here that it names a
            // defined member.
            _zoneStyle = Structure.DeserializeInt<ZoneStyle>(stream, typeof(byte));
            _abortSwitchStyle = Structure.DeserializeInt<AbortSwitchStyle>(stream, typeof(byte));
            _flags = Structure.DeserializeInt<ZoneFlags>(stream, typeof(byte));
            _alarmCount = Structure.DeserializeInt<byte>(stream, typeof(byte));
            _daySensitivity = Structure.DeserializeInt<byte>(stream, typeof(byte));
            _nightSensitivity = Structure.DeserializeInt<byte>(stream, typeof(byte));
            _heatSensitivity = Structure.DeserializeInt<byte>(stream, typeof(byte));
            _comboHeatSensitivity = Structure.DeserializeInt<byte>(stream, typeof(byte));
            _preDischargeTimer = Structure.DeserializeInt<byte>(stream, typeof(byte));
            _manualReleaseDischargeTimer = Structure.DeserializeInt<byte>(stream, typeof(byte));
            _soakTime = Structure.DeserializeInt<byte>(stream, typeof(byte));
            // Reads two bytes, so the next field starts at offset 34 and not 33.
            _autoSilenceTimer = Structure.DeserializeInt<ushort>(stream, typeof(ushort));
            _autoUnsilenceTimer = Structure.DeserializeInt<byte>(stream, typeof(byte));
            _silenceInhibitTimer = Structure.DeserializeInt<byte>(stream, typeof(byte));
            _restoreDelayTimer = Structure.DeserializeInt<ushort>(stream, typeof(ushort));
            _preDischargeOutputPattern = Structure.DeserializeInt<ZoneOutputPattern>(stream, typeof(byte));
            // After this read the stream sits 40 bytes past where the entry began, at the start of
            // the next zone in the table.
            _outputPattern = Structure.DeserializeInt<ZoneOutputPattern>(stream, typeof(byte));
        }

        public void Init()
        {
            // Only the fields are reset; the entry's on-disk size stays 40 bytes whatever values
            // it holds.
            Structure.InitFields(this);
        }
    }
}
