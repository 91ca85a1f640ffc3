/*
 * Holds the settings of one zone and writes them to, or reads them from, a stream as a fixed
 * sequence. The sequence is a fixed-length name followed by byte and ushort integers. Zone writes
 * and reads MaximumNumberOfZones of these in a row after its header, so this layout repeats many
 * times in that record. Serialize and Deserialize must keep the same field order and the same
 * width for each field. Init only calls Structure.InitFields, because there is no nested object or
 * array to allocate.
 */
using System.IO;

namespace Fenrevel.Panels.Configuration.PanelFlash;

/// <summary>
/// Represents ZoneData in the MXP and MXL Panels
/// </summary>
public sealed class ZoneData : IFlashSerializable
{
    /// <summary>
    /// Length passed for Name in both directions. Because Zone stores 1504 ZoneData entries in
    /// sequence, changing it moves every later zone in that record.
    /// </summary>
    public const int StandardTextLength = 21;
    /// <summary>
    /// Range and default for a low-temperature sensitivity byte: from 0x00 up to 0x87, with 0x28 as
    /// the default.
    /// </summary>
    public const byte MinLowTempSensitivity = 0x00;
    public const byte MaxLowTempSensitivity = 0x87;
    public const byte DefaultLowTempSensitivity = 0x28;
    private string _name;
    private ZoneStyle _zoneStyle;
    private AbortSwitchStyle _abortSwitchStyle;
    private ZoneFlags _flags;
    private byte _alarmCount;
    private byte _daySensitivity;
    private byte _nightSensitivity;
    private byte _heatSensitivity;
    private byte _comboHeatSensitivity;
    private byte _lowTempHeatSensitivity;
    private byte _preDischargeTimer;
    private byte _manualReleaseDischargeTimer;
    private byte _soakTime;
    /// <summary>
    /// One of three ushort-width timers, along with RestoreDelayTimer and ActivationDelayTimer.
    /// Every other integer and enum field in this record uses a byte width.
    /// </summary>
    private ushort _autoSilenceTimer;
    private byte _autoUnsilenceTimer;
    private byte _silenceInhibitTimer;
    private ushort _restoreDelayTimer;
    private ushort _activationDelayTimer;
    private ZoneOutputPattern _preDischargeOutputPattern;
    private ZoneOutputPattern _outputPattern;

    /// <summary>
    /// The name of the zone.
    /// </summary>
    public string Name
    {
        get { return _name; }
        set { _name = value; }
    }

    /// <summary>
    /// The ZoneStyle of the Zone.
    /// </summary>
    public ZoneStyle ZoneStyle
    {
        get { return _zoneStyle; }
        set { _zoneStyle = value; }
    }

    public AbortSwitchStyle AbortSwitchStyle
    {
        get { return _abortSwitchStyle; }
        set { _abortSwitchStyle = value; }
    }

    public ZoneFlags Flags
    {
        get { return _flags; }
        set { _flags = value; }
    }

    public byte AlarmCount
    {
        get { return _alarmCount; }
        set { _alarmCount = value; }
    }

    public byte DaySensitivity
    {
        get { return _daySensitivity; }
        set { _daySensitivity = value; }
    }

    public byte NightSensitivity
    {
        get { return _nightSensitivity; }
        set { _nightSensitivity = value; }
    }

    public byte HeatSensitivity
    {
        get { return _heatSensitivity; }
        set { _heatSensitivity = value; }
    }

    public byte ComboHeatSensitivity
    {
        get { return _comboHeatSensitivity; }
        set { _comboHeatSensitivity = value; }
    }

    public byte LowTempHeatSensitivity
    {
        get { return _lowTempHeatSensitivity; }
        set { _lowTempHeatSensitivity = value; }
    }

    public byte PreDischargeTimer
    {
        get { return _preDischargeTimer; }
        set { _preDischargeTimer = value; }
    }

    public byte ManualReleaseDischargeTimer
    {
        get { return _manualReleaseDischargeTimer; }
        set { _manualReleaseDischargeTimer = value; }
    }

    public byte SoakTime
    {
        get { return _soakTime; }
        set { _soakTime = value; }
    }

    public ushort AutoSilenceTimer
    {
        get { return _autoSilenceTimer; }
        set { _autoSilenceTimer = value; }
    }

    public byte AutoUnsilenceTimer
    {
        get { return _autoUnsilenceTimer; }
        set { _autoUnsilenceTimer = value; }
    }

    public byte SilenceInhibitTimer
    {
        get { return _silenceInhibitTimer; }
        set { _silenceInhibitTimer = value; }
    }

    public ushort RestoreDelayTimer
    {
        get { return _restoreDelayTimer; }
        set { _restoreDelayTimer = value; }
    }

    public ushort ActivationDelayTimer
    {
        get { return _activationDelayTimer; }
        set { _activationDelayTimer = value; }
    }

    public ZoneOutputPattern PreDischargeOutputPattern
    {
        get { return _preDischargeOutputPattern; }
        set { _preDischargeOutputPattern = value; }
    }

    public ZoneOutputPattern OutputPattern
    {
        get { return _outputPattern; }
        set { _outputPattern = value; }
    }

    #region IFlashSerializable Members

    /// <summary>
    /// Serializes the Fenrevel.Panels.Configuration.PanelFlash.ZoneData object to Stream.
    /// </summary>
    /// <param name="stream">A System.IO.Stream specifying which stream the Fenrevel.Panels.Configuration.PanelFlash.ZoneData object will be serialized to.</param>
    public void Serialize(Stream stream)
    {
        // Field order is the record layout and mirrors Deserialize step for step. ZoneStyle,
        // AbortSwitchStyle and Flags follow the name, each written with a byte width.
        Structure.SerializeString(stream, _name, StandardTextLength);
        Structure.SerializeInt(stream, _zoneStyle, typeof(byte));
        Structure.SerializeInt(stream, _abortSwitchStyle, typeof(byte));
        Structure.SerializeInt(stream, _flags, typeof(byte));

        Structure.SerializeInt(stream, _alarmCount, typeof(byte));

        // The five sensitivity values are written as consecutive bytes in day, night, heat, combo
        // heat and low-temperature order.
        Structure.SerializeInt(stream, _daySensitivity, typeof(byte));
        Structure.SerializeInt(stream, _nightSensitivity, typeof(byte));
        Structure.SerializeInt(stream, _heatSensitivity, typeof(byte));
        Structure.SerializeInt(stream, _comboHeatSensitivity, typeof(byte));
        Structure.SerializeInt(stream, _lowTempHeatSensitivity, typeof(byte));

        // Timers use mixed widths. Pre-discharge, manual release and soak time are bytes,
        // AutoSilenceTimer is a ushort, then come two bytes and two ushorts.
        Structure.SerializeInt(stream, _preDischargeTimer, typeof(byte));
        Structure.SerializeInt(stream, _manualReleaseDischargeTimer, typeof(byte));
        Structure.SerializeInt(stream, _soakTime, typeof(byte));
        Structure.SerializeInt(stream, _autoSilenceTimer, typeof(ushort));
        Structure.SerializeInt(stream, _autoUnsilenceTimer, typeof(byte));
        Structure.SerializeInt(stream, _silenceInhibitTimer, typeof(byte));
        Structure.SerializeInt(stream, _restoreDelayTimer, typeof(ushort));
        Structure.SerializeInt(stream, _activationDelayTimer, typeof(ushort));
        // The two output patterns end the record, pre-discharge first, both as bytes.
        Structure.SerializeInt(stream, _preDischargeOutputPattern, typeof(byte));
        Structure.SerializeInt(stream, _outputPattern, typeof(byte));
    }

    /// <summary>
    /// Deserializes the Fenrevel.Panels.Configuration.PanelFlash.ZoneData object from Stream.
    /// </summary>
    public void Deserialize(Stream stream)
    {
        // Reads the name with StandardTextLength. A length that differs from Serialize would shift
        // every field after it.
        _name = Structure.DeserializeString(stream, StandardTextLength);
        _zoneStyle = Structure.DeserializeInt<ZoneStyle>(stream, typeof(byte));
        _abortSwitchStyle = Structure.DeserializeInt<AbortSwitchStyle>(stream, typeof(byte));
        _flags = Structure.DeserializeInt<ZoneFlags>(stream, typeof(byte));

        _alarmCount = Structure.DeserializeInt<byte>(stream, typeof(byte));

        // Read back in the order Serialize writes them. Swapping two reads of the same width would
        // not fail, but it would load each value into the other field.
        _daySensitivity = Structure.DeserializeInt<byte>(stream, typeof(byte));
        _nightSensitivity = Structure.DeserializeInt<byte>(stream, typeof(byte));
        _heatSensitivity = Structure.DeserializeInt<byte>(stream, typeof(byte));
        _comboHeatSensitivity = Structure.DeserializeInt<byte>(stream, typeof(byte));
        _lowTempHeatSensitivity = Structure.DeserializeInt<byte>(stream, typeof(byte));

        _preDischargeTimer = Structure.DeserializeInt<byte>(stream, typeof(byte));
        _manualReleaseDischargeTimer = Structure.DeserializeInt<byte>(stream, typeof(byte));
        _soakTime = Structure.DeserializeInt<byte>(stream, typeof(byte));
        // The ushort width must match Serialize. Reading it with a narrower width would leave part
        // of it to be read as AutoUnsilenceTimer.
        _autoSilenceTimer = Structure.DeserializeInt<ushort>(stream, typeof(ushort));
        _autoUnsilenceTimer = Structure.DeserializeInt<byte>(stream, typeof(byte));
        _silenceInhibitTimer = Structure.DeserializeInt<byte>(stream, typeof(byte));
        _restoreDelayTimer = Structure.DeserializeInt<ushort>(stream, typeof(ushort));
        _activationDelayTimer = Structure.DeserializeInt<ushort>(stream, typeof(ushort));
        // Both patterns are read as bytes into ZoneOutputPattern, closing the record.
        _preDischargeOutputPattern = Structure.DeserializeInt<ZoneOutputPattern>(stream, typeof(byte));
        _outputPattern = Structure.DeserializeInt<ZoneOutputPattern>(stream, typeof(byte));
    }

    /// <summary>
    /// Initializes the fields in the Fenrevel.Panels.Configuration.PanelFlash.ZoneData object.
    /// </summary>
    public void Init()
    {
        // Only InitFields runs here. Unlike Zone and SystemOptions, this record has no array to
        // allocate after it.
        Structure.InitFields(this);
    }

    #endregion
}
