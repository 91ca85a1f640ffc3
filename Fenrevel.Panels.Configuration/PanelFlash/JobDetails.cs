using System.IO;

namespace Fenrevel.Panels.Configuration.PanelFlash;

/// <summary>
/// The job details record. Nothing here reads its fields, so the bytes after the header are kept
/// as read and written back unchanged.
/// </summary>
public sealed class JobDetails : IFlashRecord
{
    private FlashHeader _header;
    private byte[] _details;

    public FlashHeader Header
    {
        get { return _header; }
        set { _header = value; }
    }

    /// <summary>
    /// The record's bytes after the header.
    /// </summary>
    public byte[] Details
    {
        get { return _details; }
        set { _details = value; }
    }

    #region IFlashSerializable Members

    public void Serialize(Stream stream)
    {
        _header.Serialize(stream);
        stream.Write(_details, 0, _details.Length);
    }

    public void Deserialize(Stream stream)
    {
        _header = new FlashHeader();
        _header.Deserialize(stream);
        // The header's length counts the whole record, so the body is what follows the header.
        _details = new byte[_header.Length - (int) StructureSize.FlashHeader];
        stream.Read(_details, 0, _details.Length);
    }

    public void Init()
    {
        Structure.InitFields(this);
        Details = new byte[0];
    }

    #endregion
}
