using System.IO;

namespace Fenrevel.Panels.Configuration.PanelFlash;

/// <summary>
/// Represents CrossZoneDefinition on the MXP and MXL Panels.
/// </summary>
public sealed class CrossZoneDefinition : IFlashSerializable
{
    /// <summary>
    /// Every definition stores exactly eight input zones, used or not.
    /// </summary>
    private const int NumberOfCrossZoneInputs = 8;

    private CrossZoneDefinitionFlags _flags;
    private ushort[] _inputZones;
    private ushort _outputZone;

    /// <summary>
    /// Flags for the CrossZoneDefinition.
    /// </summary>
    public CrossZoneDefinitionFlags Flags
    {
        get { return _flags; }
        set { _flags = value; }
    }

    /// <summary>
    /// InputZones for the CrossZoneDefinition.
    /// </summary>
    public ushort[] InputZones
    {
        get { return _inputZones; }
        set { _inputZones = value; }
    }

    /// <summary>
    /// OutputZone for the CrossZoneDefinition.
    /// </summary>
    public ushort OutputZone
    {
        get { return _outputZone; }
        set { _outputZone = value; }
    }

    #region IFlashSerializable Members

    /// <summary>
    /// Serializes the Fenrevel.Panels.Configuration.PanelFlash.CrossZoneDefinition object to Stream.
    /// </summary>
    /// <param name="stream">A System.IO.Stream specifying which stream the Fenrevel.Panels.Configuration.PanelFlash.CrossZoneDefinition object will be serialized to.</param>
    public void Serialize(Stream stream)
    {
        // The flags are one byte wide, then the eight two-byte inputs and a two-byte output,
        // giving 1 + 16 + 2 = 19 bytes per definition.
        Structure.SerializeInt(stream, _flags, typeof(byte));
        Structure.SerializeIntArray(stream, _inputZones, NumberOfCrossZoneInputs, typeof(ushort));
        Structure.SerializeInt(stream, _outputZone, typeof(ushort));
    }

    /// <summary>
    /// Deserializes the Fenrevel.Panels.Configuration.PanelFlash.CrossZoneDefinition object from Stream.
    /// </summary>
    public void Deserialize(Stream stream)
    {
        _flags = Structure.DeserializeInt<CrossZoneDefinitionFlags>(stream, typeof(byte));
        // Always yields an eight-element array, regardless of how many inputs are in use.
        _inputZones = Structure.DeserializeIntArray<ushort>(stream, NumberOfCrossZoneInputs, typeof(ushort));
        _outputZone = Structure.DeserializeInt<ushort>(stream, typeof(ushort));
    }

    /// <summary>
    /// Initializes the fields in the Fenrevel.Panels.Configuration.PanelFlash.CrossZoneDefinition object.
    /// </summary>
    public void Init()
    {
        Structure.InitFields(this);
        // The input array is allocated after InitFields so Serialize always has eight values to
        // write.
        InputZones = new ushort[NumberOfCrossZoneInputs];
    }

    #endregion
}
