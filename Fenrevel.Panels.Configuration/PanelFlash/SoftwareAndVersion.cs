using System.IO;

namespace Fenrevel.Panels.Configuration.PanelFlash;

/// <summary>
/// Names the panel's firmware, such as "PFC4064 V.8.3". The model it names decides which layout
/// the generation-dependent records that follow it use.
/// </summary>
public sealed class SoftwareAndVersion : IFlashRecord
{
    public const int ExtendedTextLength = 41;

    private FlashHeader _header;
    private string _applicationName;

    public FlashHeader Header
    {
        get { return _header; }
        set { _header = value; }
    }

    /// <summary>
    /// Firmware application name followed by its version, e.g. "PFC4064 V.8.3".
    /// </summary>
    public string ApplicationName
    {
        get { return _applicationName; }
        set { _applicationName = value; }
    }

    #region IFlashSerializable Members

    public void Serialize(Stream stream)
    {
        _header.Serialize(stream);
        Structure.SerializeString(stream, _applicationName, ExtendedTextLength);
    }

    public void Deserialize(Stream stream)
    {
        _header = new FlashHeader();
        _header.Deserialize(stream);
        _applicationName = Structure.DeserializeString(stream, ExtendedTextLength);
    }

    public void Init()
    {
        Structure.InitFields(this);
    }

    #endregion
}
