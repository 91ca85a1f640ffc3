using System.IO;

namespace Fenrevel.Panels.Configuration.PanelFlash;

/// <summary>
/// Represents SmokeControlSchedule on the MXP and MXL Panels.
/// </summary>
public sealed class SmokeControlSchedule : IFlashSerializable
{
    private Frequency _frequency;
    private Month _month;
    private byte _dateOfMonth;
    private DayOfWeek _dayOfWeek;
    private TimeOfDay _startTime;

    /// <summary>
    /// Frequency of the SmokeControl Schedule.
    /// </summary>
    public Frequency Frequency
    {
        get { return _frequency; }
        set { _frequency = value; }
    }

    /// <summary>
    /// Month of the SmokeControl Schedule.
    /// </summary>
    public Month Month
    {
        get { return _month; }
        set { _month = value; }
    }

    /// <summary>
    /// DateOfMonth of the SmokeControl Schedule.
    /// </summary>
    public byte DateOfMonth
    {
        get { return _dateOfMonth; }
        set { _dateOfMonth = value; }
    }

    /// <summary>
    /// DayOfWeek of the SmokeControl Schedule.
    /// </summary>
    public DayOfWeek DayOfWeek
    {
        get { return _dayOfWeek; }
        set { _dayOfWeek = value; }
    }

    /// <summary>
    /// StartTime of the SmokeControl Schedule.
    /// </summary>
    public TimeOfDay StartTime
    {
        get { return _startTime; }
        set { _startTime = value; }
    }

    #region IFlashSerializable Members

    /// <summary>
    /// Serializes the Fenrevel.Panels.Configuration.PanelFlash.SmokeControlSchedule object to Stream.
    /// </summary>
    /// <param name="stream">A System.IO.Stream specifying which stream the Fenrevel.Panels.Configuration.PanelFlash.SmokeControlSchedule object will be serialized to.</param>
    public void Serialize(Stream stream)
    {
        // The month is written as a ushort while the other enums are single bytes, so Month values
        // may use up to 16 bits.
        Structure.SerializeInt(stream, _frequency, typeof(byte));
        Structure.SerializeInt(stream, _month, typeof(ushort));
        Structure.SerializeInt(stream, _dateOfMonth, typeof(byte));
        Structure.SerializeInt(stream, _dayOfWeek, typeof(byte));
        // StartTime must be non-null here; Deserialize always creates it, and Init is relied on
        // for new instances.
        _startTime.Serialize(stream);
    }

    /// <summary>
    /// Deserializes the Fenrevel.Panels.Configuration.PanelFlash.SmokeControlSchedule object from Stream.
    /// </summary>
    public void Deserialize(Stream stream)
    {
        _frequency = Structure.DeserializeInt<Frequency>(stream, typeof(byte));
        // Reading the month as two bytes keeps the date-of-month byte aligned; reading one byte
        // would shift everything after it.
        _month = Structure.DeserializeInt<Month>(stream, typeof(ushort));
        _dateOfMonth = Structure.DeserializeInt<byte>(stream, typeof(byte));
        _dayOfWeek = Structure.DeserializeInt<DayOfWeek>(stream, typeof(byte));
        // A new TimeOfDay is created on each read rather than reusing the previous one.
        _startTime = new TimeOfDay();
        _startTime.Deserialize(stream);
    }

    /// <summary>
    /// Initializes the fields in the Fenrevel.Panels.Configuration.PanelFlash.SmokeControlSchedule object.
    /// </summary>
    public void Init()
    {
        // Only InitFields runs here, so StartTime is left to whatever InitFields assigns.
        Structure.InitFields(this);
    }

    #endregion
}
