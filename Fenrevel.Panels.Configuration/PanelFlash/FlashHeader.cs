using System.IO;

namespace Fenrevel.Panels.Configuration.PanelFlash;

/// <summary>
/// The 6-byte header that starts every flash record: the record type, the length of the whole
/// record counted from the start of this header, and a reserved word.
/// </summary>
public sealed class FlashHeader : IFlashSerializable
{
    private FlashDataType _dataType;
    private ushort _length;
    private ushort _reserved;

    /// <summary>
    /// Type of the record this header starts.
    /// </summary>
    public FlashDataType DataType
    {
        get { return _dataType; }
        set { _dataType = value; }
    }

    /// <summary>
    /// Length in bytes of the whole record, this header included. It sits at offset 2, where
    /// FlashSerializer patches it after writing the record.
    /// </summary>
    public ushort Length
    {
        get { return _length; }
        set { _length = value; }
    }

    /// <summary>
    /// Written back as read.
    /// </summary>
    public ushort Reserved
    {
        get { return _reserved; }
        set { _reserved = value; }
    }

    #region IFlashSerializable Members

    public void Serialize(Stream stream)
    {
        Structure.SerializeInt(stream, _dataType, typeof(ushort));
        Structure.SerializeInt(stream, _length, typeof(ushort));
        Structure.SerializeInt(stream, _reserved, typeof(ushort));
    }

    public void Deserialize(Stream stream)
    {
        _dataType = Structure.DeserializeInt<FlashDataType>(stream, typeof(ushort));
        _length = Structure.DeserializeInt<ushort>(stream, typeof(ushort));
        _reserved = Structure.DeserializeInt<ushort>(stream, typeof(ushort));
    }

    public void Init()
    {
        Structure.InitFields(this);
    }

    #endregion
}
