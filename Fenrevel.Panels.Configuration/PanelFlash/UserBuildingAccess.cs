/*
 * Keeps a flash record of a header followed by a fixed block of 10 building maps, and moves it to
 * and from a stream. Serialize writes the header and then the maps, and Deserialize reads them in
 * that same order. Init gives a fresh record 10 new maps.
 */
using System.IO;

namespace Fenrevel.Panels.Configuration.PanelFlash
{
  public sealed class UserBuildingAccess : IFlashRecord, IFlashSerializable
  {
    FlashHeader _header;
    BuildingMap[] _buildingMaps;

    public UserBuildingAccess()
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

    public BuildingMap[] BuildingMaps
    {
      get
      {
        return _buildingMaps;
      }
      set
      {
        _buildingMaps = value;
      }
    }

    public void Serialize(Stream stream)
    {
      _header.Serialize(stream);

      // The count 10 must match the one in Deserialize and Init, or the maps read back will not
      // line up with those written.
      Structure.SerializeArray<BuildingMap>(stream, _buildingMaps, 10);
    }

    public void Deserialize(Stream stream)
    {
      // A new header is made before reading, so any header held earlier is replaced.
      _header = new FlashHeader();
      _header.Deserialize(stream);

      _buildingMaps = Structure.DeserializeArray<BuildingMap>(stream, 10);
    }

    public void Init()
    {
      Structure.InitFields(this);
      BuildingMaps = Structure.NewArray<BuildingMap>(10);
    }
  }
}
