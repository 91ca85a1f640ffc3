using System.IO;

namespace Fenrevel.Panels.Configuration.PanelFlash;

/// <summary>
/// Represents a time of day on the panel, in military time (hour:minute).
/// </summary>
public sealed class TimeOfDay : IFlashSerializable
{
    private byte _hour;
    private byte _minute;

    /// <summary>
    /// Hour of the day, 0 to 23.
    /// </summary>
    public byte Hour
    {
        get { return _hour; }
        set { _hour = value; }
    }

    /// <summary>
    /// Minute of the hour, 0 to 59.
    /// </summary>
    public byte Minute
    {
        get { return _minute; }
        set { _minute = value; }
    }

    #region IFlashSerializable Members

    public void Serialize(Stream stream)
    {
        // Hour first, then minute, one byte each: a TimeOfDay always takes two bytes.
        Structure.SerializeInt(stream, _hour, typeof(byte));
        Structure.SerializeInt(stream, _minute, typeof(byte));
    }

    public void Deserialize(Stream stream)
    {
        _hour = Structure.DeserializeInt<byte>(stream, typeof(byte));
        _minute = Structure.DeserializeInt<byte>(stream, typeof(byte));
    }

    public void Init()
    {
        Structure.InitFields(this);
    }

    #endregion
}
