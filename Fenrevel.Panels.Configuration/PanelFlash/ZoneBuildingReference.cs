/*
 * Keeps a flash record of a header followed by a fixed block of panel references, each pairing a
 * zone number with a 32-byte building mask. ZoneBuildingReference writes and reads its header and
 * then ReferenceCount references, and each PanelReference writes and reads its zone and then its
 * mask. Init on each type sets the arrays, so fresh objects match the sizes used in the stream.
 */
using System.IO;

namespace Fenrevel.Panels.Configuration.PanelFlash
{
  /// <summary>
  /// One entry takes 2 bytes for the zone plus 32 mask bytes, or 34 bytes, at the widths given
  /// here.
  /// </summary>
  public sealed class PanelReference : IFlashSerializable
  {
    ushort _zone;
    byte[] _buildingReferenceMask;

    public PanelReference()
    {
    }

    public ushort Zone
    {
      get
      {
        return _zone;
      }
      set
      {
        _zone = value;
      }
    }

    public byte[] BuildingReferenceMask
    {
      get
      {
        return _buildingReferenceMask;
      }
      set
      {
        _buildingReferenceMask = value;
      }
    }

    public void Serialize(Stream stream)
    {
      Structure.SerializeInt<ushort>(stream, _zone, typeof(ushort));
      // The mask length 32 is fixed here and in Deserialize and Init, and all three must agree.
      Structure.SerializeIntArray<byte>(stream, _buildingReferenceMask, 
        32, typeof(byte));
    }

    public void Deserialize(Stream stream)
    {
      // The zone is read before the mask, in the order Serialize wrote them.
      _zone = Structure.DeserializeInt<ushort>(stream, typeof(ushort));
      _buildingReferenceMask = Structure.DeserializeIntArray<byte>(stream, 
        32, typeof(byte));
    }

    public void Init()
    {
      Structure.InitFields(this);
      BuildingReferenceMask = new byte[32];
    }
  }

  public sealed class ZoneBuildingReference : IFlashRecord, IFlashSerializable
  {
    /// <summary>
    /// Passed as the entry count to Serialize, Deserialize and Init, so the record holds one
    /// reference.
    /// </summary>
    const int ReferenceCount = 1;

    FlashHeader _header;
    PanelReference[] _panelReferences;

    public ZoneBuildingReference()
    {
    }

    public FlashHeader Header
    {
      get
      {
        return _header;
      }
      set
      {
        _header = value;
      }
    }

    public PanelReference[] PanelReferences
    {
      get
      {
        return _panelReferences;
      }
      set
      {
        _panelReferences = value;
      }
    }

    public void Serialize(Stream stream)
    {
      _header.Serialize(stream);

      Structure.SerializeArray<PanelReference>(stream, _panelReferences, 
        ReferenceCount);
    }

    public void Deserialize(Stream stream)
    {
      // A new header is made before reading, so any header held earlier is replaced.
      _header = new FlashHeader();
      _header.Deserialize(stream);

      _panelReferences = Structure.DeserializeArray<PanelReference>(stream, 
        ReferenceCount);
    }

    public void Init()
    {
      Structure.InitFields(this);
      // Makes one new PanelReference to match ReferenceCount.
      PanelReferences = Structure.NewArray<PanelReference>(ReferenceCount);
    }
  }
}
