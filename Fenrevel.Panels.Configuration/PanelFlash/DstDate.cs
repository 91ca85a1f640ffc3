using System.IO;

namespace Fenrevel.Panels.Configuration.PanelFlash;

/// <summary>
/// Represents a Date used for DaylightSavings on the MXP and MXL Panels.
/// </summary>
public sealed class DstDate : IFlashSerializable
{
    private byte _month;
    private byte _sundayOfDst;

    /// <summary>
    /// Month of the Date.
    /// </summary>
    public byte Month
    {
        get { return _month; }
        set { _month = value; }
    }

    /// <summary>
    /// Sunday Of DaylightSavings time for the date.
    /// </summary>
    public byte SundayOfDst
    {
        get { return _sundayOfDst; }
        set { _sundayOfDst = value; }
    }

    #region IFlashSerializable Members

    /// <summary>
    /// Serializes the Fenrevel.Panels.Configuration.PanelFlash.DstDate object to Stream.
    /// </summary>
    /// <param name="stream">A System.IO.Stream specifying which stream the Fenrevel.Panels.Configuration.PanelFlash.DstDate object will be serialized to.</param>
    public void Serialize(Stream stream)
    {
        // Month comes before the Sunday index and each takes one byte, giving a fixed two-byte
        // DstDate inside SystemOptions.
        Structure.SerializeInt(stream, _month, typeof(sbyte));
        Structure.SerializeInt(stream, _sundayOfDst, typeof(sbyte));
    }

    /// <summary>
    /// Deserializes the Fenrevel.Panels.Configuration.PanelFlash.DstDate object from Stream.
    /// </summary>
    public void Deserialize(Stream stream)
    {
        // Reads must follow the same order as Serialize, otherwise the start and end DST values
        // would be misread.
        _month = Structure.DeserializeInt<byte>(stream, typeof(sbyte));
        _sundayOfDst = Structure.DeserializeInt<byte>(stream, typeof(sbyte));
    }

    /// <summary>
    /// Initializes the fields in the Fenrevel.Panels.Configuration.PanelFlash.DstDate object.
    /// </summary>
    public void Init()
    {
        // No nested objects exist here, so InitFields alone leaves the instance ready to
        // serialize.
        Structure.InitFields(this);
    }

    #endregion
}
