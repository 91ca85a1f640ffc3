using System.IO;

namespace Fenrevel.Panels.Configuration.PanelFlash;

/// <summary>
/// Represents the Zone record on the MXP and MXL Panels.
/// </summary>
public sealed class Zone : IFlashRecord
{
    /// <summary>
    /// The zone table always holds 1504 entries, used or not, so the record size is fixed.
    /// </summary>
    public const int MaximumNumberOfZones = 1504;
    private FlashHeader _header;
    private ZoneData[] _zoneData;

    /// <summary>
    /// FlashHeader of the ZoneRecord.
    /// </summary>
    public FlashHeader Header
    {
        get { return _header; }
        set { _header = value; }
    }

    /// <summary>
    /// ZoneData of the ZoneRecord.
    /// </summary>
    public ZoneData[] ZoneData
    {
        get { return _zoneData; }
        set { _zoneData = value; }
    }

    #region IFlashSerializable Members

    /// <summary>
    /// Serializes the Fenrevel.Panels.Configuration.PanelFlash.Zone object to Stream.
    /// </summary>
    /// <param name="stream">A System.IO.Stream specifying which stream the Fenrevel.Panels.Configuration.PanelFlash.Zone object will be serialized to.</param>
    public void Serialize(Stream stream)
    {
        _header.Serialize(stream);
        // All 1504 entries are written back to back after the header.
        Structure.SerializeArray(stream, _zoneData, MaximumNumberOfZones);
    }

    /// <summary>
    /// Deserializes the Fenrevel.Panels.Configuration.PanelFlash.Zone object from Stream.
    /// </summary>
    public void Deserialize(Stream stream)
    {
        _header = new FlashHeader();
        _header.Deserialize(stream);
        // Always returns a 1504-element array, so callers may index up to 1503.
        _zoneData = Structure.DeserializeArray<ZoneData>(stream, MaximumNumberOfZones);
    }

    /// <summary>
    /// Initializes the fields in the Fenrevel.Panels.Configuration.PanelFlash.Zone object.
    /// </summary>
    public void Init()
    {
        Structure.InitFields(this);
        // Each zone entry is created so that a new record serializes without null entries.
        ZoneData = Structure.NewArray<ZoneData>(MaximumNumberOfZones);
    }

    #endregion
}
