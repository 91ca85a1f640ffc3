using System.IO;

namespace Fenrevel.Panels.Configuration.PanelFlash;

/// <summary>
/// Represents the OemCodeOptions of the MXP and MXL Panels.
/// </summary>
public sealed class OemCodeOptions : IFlashRecord
{
    /// <summary>
    /// Each OEM code array is 32 bytes; with one byte per array element that gives 256 bits,
    /// assuming one bit per code.
    /// </summary>
    private const int OemCodesSize = 32;
    private const int ReservedSize = 8;

    private FlashHeader _header;
    private byte[] _allowedOemCodes;
    private byte[] _reprogrammableOemCodes;
    private byte _desiredOemCode;
    private ushort[] _reservedBytes;

    /// <summary>
    /// The FlashHeader of the OemCodeOptions.
    /// </summary>
    public FlashHeader Header
    {
        get { return _header; }
        set { _header = value; }
    }

    /// <summary>
    /// The AllowedOemCode bits of the OemCodeOptions Device.
    /// </summary>
    public byte[] AllowedOemCodes
    {
        get { return _allowedOemCodes; }
        set { _allowedOemCodes = value; }
    }

    /// <summary>
    /// The ReprogrammableOemCodes bits of the OemCodeOptions Device.
    /// </summary>
    public byte[] ReprogrammableOemCodes
    {
        get { return _reprogrammableOemCodes; }
        set { _reprogrammableOemCodes = value; }
    }

    /// <summary>
    /// The DesiredOemCode of the OemCodeOptions Device.
    /// </summary>
    public byte DesiredOemCode
    {
        get { return _desiredOemCode; }
        set { _desiredOemCode = value; }
    }

    /// <summary>
    /// The Reserved Bytes of the OemCodeOptions Device.
    /// </summary>
    public ushort[] ReservedBytes
    {
        get { return _reservedBytes; }
        set { _reservedBytes = value; }
    }

    #region IFlashSerializable Members

    /// <summary>
    /// Serializes the Fenrevel.Panels.Configuration.PanelFlash.OemCodeOptions object to Stream.
    /// </summary>
    /// <param name="stream">A System.IO.Stream specifying which stream the Fenrevel.Panels.Configuration.PanelFlash.OemCodeOptions object will be serialized to.</param>
    public void Serialize(Stream stream)
    {
        _header.Serialize(stream);
        // Both arrays are written at exactly OemCodesSize bytes, allowed codes first, then
        // reprogrammable codes.
        Structure.SerializeIntArray(stream, _allowedOemCodes, OemCodesSize, typeof(byte));
        Structure.SerializeIntArray(stream, _reprogrammableOemCodes, OemCodesSize, typeof(byte));
        Structure.SerializeInt(stream, _desiredOemCode, typeof(byte));
        // Eight reserved ushorts, 16 bytes, end the record after the single desired-code byte.
        Structure.SerializeIntArray(stream, _reservedBytes, ReservedSize, typeof(ushort));
    }

    /// <summary>
    /// Deserializes the Fenrevel.Panels.Configuration.PanelFlash.OemCodeOptions object from Stream.
    /// </summary>
    public void Deserialize(Stream stream)
    {
        // The header is rebuilt on every read so the record never keeps a previous header.
        _header = new FlashHeader();
        _header.Deserialize(stream);
        _allowedOemCodes = Structure.DeserializeIntArray<byte>(stream, OemCodesSize, typeof(byte));
        _reprogrammableOemCodes = Structure.DeserializeIntArray<byte>(stream, OemCodesSize, typeof(byte));
        _desiredOemCode = Structure.DeserializeInt<byte>(stream, typeof(byte));
        _reservedBytes = Structure.DeserializeIntArray<ushort>(stream, ReservedSize, typeof(ushort));
    }

    /// <summary>
    /// Initializes the fields in the Fenrevel.Panels.Configuration.PanelFlash.OemCodeOptions object.
    /// </summary>
    public void Init()
    {
        Structure.InitFields(this);
        // Both code arrays are allocated at full size, so a freshly initialised record serializes
        // to all zero bits.
        AllowedOemCodes = new byte[OemCodesSize];
        ReprogrammableOemCodes = new byte[OemCodesSize];
    }

    #endregion
}
