/*
 * Wraps a run of 32 panel assignment bytes, each written and read at single-byte width. Init sets
 * a new zeroed 32-entry array, which matches the length that Serialize and Deserialize both pass.
 */
using System.IO;

namespace Fenrevel.Panels.Configuration.PanelFlash
{
  public sealed class PanelAssignmentList : IFlashSerializable
  {
    byte[] _panelAssignments;

    public PanelAssignmentList()
    {
    }

    public byte[] PanelAssignments
    {
      get
      {
        return _panelAssignments;
      }
      set
      {
        _panelAssignments = value;
      }
    }

    public void Serialize(Stream stream)
    {
      // The length 32 is fixed here and in Deserialize and Init, and all three must agree.
      Structure.SerializeIntArray<byte>(stream, _panelAssignments, 32, typeof(byte));
    }

    public void Deserialize(Stream stream)
    {
      _panelAssignments = Structure.DeserializeIntArray<byte>(stream, 
        32, typeof(byte));
    }

    public void Init()
    {
      Structure.InitFields(this);
      PanelAssignments = new byte[32];
    }
  }
}
