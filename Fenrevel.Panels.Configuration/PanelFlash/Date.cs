using System.IO;

namespace Fenrevel.Panels.Configuration.PanelFlash;

/// <summary>
/// Represents a Date on the MXP or MXL Panel.
/// </summary>
public sealed class Date : IFlashSerializable
{
    private byte _month;
    private byte _dayOfMonth;

    /// <summary>
    /// Month of the date.
    /// </summary>
    public byte Month
    {
        get { return _month; }
        set { _month = value; }
    }

    /// <summary>
    /// Day of month for the date.
    /// </summary>
    public byte DayOfMonth
    {
        get { return _dayOfMonth; }
        set { _dayOfMonth = value; }
    }

    #region IFlashSerializable Members

    /// <summary>
    /// Serializes the Fenrevel.Panels.Configuration.PanelFlash.Date object to Stream.
    /// </summary>
    /// <param name="stream">A System.IO.Stream specifying which stream the Fenrevel.Panels.Configuration.PanelFlash.Date object will be serialized to.</param>
    public void Serialize(Stream stream)
    {
        // Both fields are written one byte wide, month first then day, so a Date always occupies
        // two bytes in a record.
        Structure.SerializeInt(stream, _month, typeof(sbyte));
        Structure.SerializeInt(stream, _dayOfMonth, typeof(sbyte));
    }

    /// <summary>
    /// Deserializes the Fenrevel.Panels.Configuration.PanelFlash.Date object from Stream.
    /// </summary>
    public void Deserialize(Stream stream)
    {
        // The read order must mirror Serialize exactly; swapping these two lines would swap month
        // and day for every holiday.
        _month = Structure.DeserializeInt<byte>(stream, typeof(sbyte));
        _dayOfMonth = Structure.DeserializeInt<byte>(stream, typeof(sbyte));
    }

    /// <summary>
    /// Initializes the fields in the Fenrevel.Panels.Configuration.PanelFlash.Date object.
    /// </summary>
    public void Init()
    {
        // Init only resets the two byte fields; this type owns no arrays or nested records needing
        // separate allocation.
        Structure.InitFields(this);
    }

    #endregion
}
