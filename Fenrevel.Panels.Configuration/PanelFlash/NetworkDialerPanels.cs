/*
 * Keeps a flash record made of a header followed by a fixed block of 20 panel assignment lists,
 * and moves it to and from a stream. Serialize writes the header first and then the lists, and
 * Deserialize reads them back in the same order, so the two methods must stay in step. Init gives
 * a fresh record 20 new lists.
 */
using System.IO;

namespace Fenrevel.Panels.Configuration.PanelFlash
{
  public sealed class NetworkDialerPanels : IFlashRecord, IFlashSerializable
  {
    FlashHeader _header;
    PanelAssignmentList[] _panels;

    public NetworkDialerPanels()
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
      // The count 20 must match the one in Deserialize and Init, or the lists read back will not
      // line up with those written.
      Structure.SerializeArray<PanelAssignmentList>(stream, _panels, 
        20);
    }

    public void Deserialize(Stream stream)
    {
      // A new header is made before reading, so a header held earlier is replaced rather than
      // filled in.
      _header = new FlashHeader();
      _header.Deserialize(stream);
      _panels = Structure.DeserializeArray<PanelAssignmentList>(stream, 
        20);
    }

    public void Init()
    {
      Structure.InitFields(this);
      this.Panels = Structure.NewArray<PanelAssignmentList>(20);
    }
  }
}
