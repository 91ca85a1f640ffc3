using System.IO;

namespace Fenrevel.Panels.Configuration.PanelFlash;

/// <summary>
/// Represents SmokeControl Record in the MXP and MXL Panels.
/// </summary>
public sealed class SmokeControl : IFlashRecord
{
    public const int ReservedSize = 8;
    private FlashHeader _header;
    private SmokeControlFlags _smokeControlFlags;
    private ushort[] _reserved;
    private SmokeControlZoneOptions[] _smokeControlZoneOptions;

    /// <summary>
    /// The FlashHeader of the SmokeControl device.
    /// </summary>
    public FlashHeader Header
    {
        get { return _header; }
        set { _header = value; }
    }

    /// <summary>
    /// The SmokeControlFlags of the SmokeControl device.
    /// </summary>
    public SmokeControlFlags SmokeControlFlags
    {
        get { return _smokeControlFlags; }
        set { _smokeControlFlags = value; }
    }

    /// <summary>
    /// Reserved space on the SmokeControl device.
    /// </summary>
    public ushort[] Reserved
    {
        get { return _reserved; }
        set { _reserved = value; }
    }

    /// <summary>
    /// The SmokeControlZoneOptions of the SmokeControl Device.
    /// </summary>
    public SmokeControlZoneOptions[] SmokeControlZoneOptions
    {
        get { return _smokeControlZoneOptions; }
        set { _smokeControlZoneOptions = value; }
    }

    #region IFlashSerializable Members

    /// <summary>
    /// Serializes the Fenrevel.Panels.Configuration.PanelFlash.SmokeControl object to Stream.
    /// </summary>
    /// <param name="stream">A System.IO.Stream specifying which stream the Fenrevel.Panels.Configuration.PanelFlash.SmokeControl object will be serialized to.</param>
    public void Serialize(Stream stream)
    {
        // The header comes first, then the flags and reserved block, and then the zone options.
        _header.Serialize(stream);
        Structure.SerializeInt(stream, _smokeControlFlags, typeof(ushort));
        Structure.SerializeIntArray(stream, _reserved, ReservedSize, typeof(ushort));
        // Exactly one zone option entry is written, whatever the array length.
        Structure.SerializeArray(stream, _smokeControlZoneOptions, 1);
    }

    /// <summary>
    /// Deserializes the Fenrevel.Panels.Configuration.PanelFlash.SmokeControl object from Stream.
    /// </summary>
    public void Deserialize(Stream stream)
    {
        _header = new FlashHeader();
        _header.Deserialize(stream);
        _smokeControlFlags = Structure.DeserializeInt<SmokeControlFlags>(stream, typeof(ushort));
        _reserved = Structure.DeserializeIntArray<ushort>(stream, ReservedSize, typeof(ushort));
        // The count here must stay equal to the one in Serialize, or the read overruns or
        // underruns the record.
        _smokeControlZoneOptions = Structure.DeserializeArray<SmokeControlZoneOptions>(stream, 1);
    }

    /// <summary>
    /// Initializes the fields in the Fenrevel.Panels.Configuration.PanelFlash.SmokeControl object.
    /// </summary>
    public void Init()
    {
        Structure.InitFields(this);
        // The one-element array is allocated so Serialize has its single entry to write.
        SmokeControlZoneOptions = Structure.NewArray<SmokeControlZoneOptions>(1);
    }

    #endregion
}
