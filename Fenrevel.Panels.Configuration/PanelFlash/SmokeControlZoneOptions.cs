using System.IO;

namespace Fenrevel.Panels.Configuration.PanelFlash;

/// <summary>
/// Represents SmokeControlZoneOptions on the MXP and MXL Panels.
/// </summary>
public sealed class SmokeControlZoneOptions : IFlashSerializable
{
    /// <summary>
    /// Ten reserved ushorts, 20 bytes, pad each zone option entry to a fixed size.
    /// </summary>
    private const int ReservedSize = 10;

    private ushort _parentZone;
    private SmokeControlSchedule _smokeControlSchedule;
    private ushort _timerDuration;
    private SmokeControlZoneOptionsFlags _flags;
    private ushort[] _reservedBytes;

    /// <summary>
    /// ParentZone of the SmokeControlZone.
    /// </summary>
    public ushort ParentZone
    {
        get { return _parentZone; }
        set { _parentZone = value; }
    }

    /// <summary>
    /// SmokeControlSchedule of the SmokeControlZone.
    /// </summary>
    public SmokeControlSchedule SmokeControlSchedule
    {
        get { return _smokeControlSchedule; }
        set { _smokeControlSchedule = value; }
    }

    /// <summary>
    /// TimerDuration of the SmokeControlZone.
    /// </summary>
    public ushort TimerDuration
    {
        get { return _timerDuration; }
        set { _timerDuration = value; }
    }

    /// <summary>
    /// SmokeControlZone flags.
    /// </summary>
    public SmokeControlZoneOptionsFlags Flags
    {
        get { return _flags; }
        set { _flags = value; }
    }

    /// <summary>
    /// ReservedBytes of the SmokeControlZone.
    /// </summary>
    public ushort[] ReservedBytes
    {
        get { return _reservedBytes; }
        set { _reservedBytes = value; }
    }

    #region IFlashSerializable Members

    /// <summary>
    /// Serializes the Fenrevel.Panels.Configuration.PanelFlash.SmokeControlZoneOptions object to Stream.
    /// </summary>
    /// <param name="stream">A System.IO.Stream specifying which stream the Fenrevel.Panels.Configuration.PanelFlash.SmokeControlZoneOptions object will be serialized to.</param>
    public void Serialize(Stream stream)
    {
        // The parent zone goes first, then the embedded schedule, and Deserialize depends on that
        // nesting order.
        Structure.SerializeInt(stream, _parentZone, typeof(ushort));
        // The schedule is written inline with no length prefix, so its size is fixed by
        // SmokeControlSchedule's layout.
        _smokeControlSchedule.Serialize(stream);
        Structure.SerializeInt(stream, _timerDuration, typeof(ushort));
        // The flags take two bytes on flash, so the enum must fit in 16 bits.
        Structure.SerializeInt(stream, _flags, typeof(ushort));
        Structure.SerializeIntArray(stream, _reservedBytes, ReservedSize, typeof(ushort));
    }

    /// <summary>
    /// Deserializes the Fenrevel.Panels.Configuration.PanelFlash.SmokeControlZoneOptions object from Stream.
    /// </summary>
    public void Deserialize(Stream stream)
    {
        _parentZone = Structure.DeserializeInt<ushort>(stream, typeof(ushort));
        // The schedule object is replaced rather than refilled, so callers holding the old one do
        // not see the new values.
        _smokeControlSchedule = new SmokeControlSchedule();
        _smokeControlSchedule.Deserialize(stream);
        _timerDuration = Structure.DeserializeInt<ushort>(stream, typeof(ushort));
        _flags = Structure.DeserializeInt<SmokeControlZoneOptionsFlags>(stream, typeof(ushort));
        _reservedBytes = Structure.DeserializeIntArray<ushort>(stream, ReservedSize, typeof(ushort));
    }

    /// <summary>
    /// Initializes the fields in the Fenrevel.Panels.Configuration.PanelFlash.SmokeControlZoneOptions object.
    /// </summary>
    public void Init()
    {
        Structure.InitFields(this);
    }

    #endregion
}
