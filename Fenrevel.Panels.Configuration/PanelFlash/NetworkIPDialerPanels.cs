/*
 * Keeps a flash record of a header followed by a fixed block of 64 panel assignment lists, and
 * moves it to and from a stream. Serialize writes the header and then the lists, and Deserialize
 * reads them in the same order. Init gives a fresh record 64 new lists.
 */
using System.IO;

namespace Fenrevel.Panels.Configuration.PanelFlash
{
  public sealed class NetworkIPDialerPanels : IFlashRecord, IFlashSerializable
  {
    FlashHeader _header;
    PanelAssignmentList[] _panels;

    public NetworkIPDialerPanels()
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

    public PanelAssignmentList[] Panels
    {
      get
      {
        return _panels;
      }
      set
      {
        _panels = value;
      }
    }

    public void Serialize(Stream stream)
    {
      _header.Serialize(stream);
      // The count 64 must match the one in Deserialize and Init, or the lists read back will not
      // line up with those written.
      Structure.SerializeArray<PanelAssignmentList>(stream, _panels, 
        64);
    }

    public void Deserialize(Stream stream)
    {
      // A new header is made before reading, so any header held earlier is replaced.
      _header = new FlashHeader();
      _header.Deserialize(stream);
      _panels = Structure.DeserializeArray<PanelAssignmentList>(stream, 
        64);
    }

    public void Init()
    {
      Structure.InitFields(this);
      this.Panels = Structure.NewArray<PanelAssignmentList>(64);
    }
  }
}
