/*
 * Keeps a flash record of pseudo points behind a device header, and moves it to and from a stream.
 * The Header property reads and writes the FlashHeader held inside the device header rather than a
 * field of its own. Serialize and Deserialize handle the device header first and then a block of
 * NumberOfPoints entries, which is one.
 */
using System.IO;

namespace Fenrevel.Panels.Configuration.PanelFlash
{
  public sealed class PseudoPoints : IFlashDeviceRecord, IFlashRecord, IFlashSerializable
  {
    /// <summary>
    /// Passed as the entry count to Serialize, Deserialize and Init alike.
    /// </summary>
    const int NumberOfPoints = 1;

    PDeviceFlashHeader _deviceHeader;

    PseudoPointData[] _pseudoPointData;

    public PseudoPoints()
    {
    }

    public FlashHeader Header
    {
      get
      {
        return _deviceHeader.Header;
      }

      set
      {
        // The header lives inside the device header, so _deviceHeader.Serialize writes it and no
        // separate header write follows.
        _deviceHeader.Header = value;
      }
    }

    public PDeviceFlashHeader DeviceHeader
    {
      get
      {
        return _deviceHeader;
      }
      set
      {
        _deviceHeader = value;
      }
    }

    public PseudoPointData[] PseudoPointData
    {
      get
      {
        return _pseudoPointData;
      }
      set
      {
        _pseudoPointData = value;
      }
    }

    public void Serialize(Stream stream)
    {
      _deviceHeader.Serialize(stream);
      Structure.SerializeArray<PseudoPointData>(stream, _pseudoPointData, 
        NumberOfPoints);
    }

    public void Deserialize(Stream stream)
    {
      // A new device header is made before reading, which also replaces the header that the Header
      // property returns.
      _deviceHeader = new PDeviceFlashHeader();
      _deviceHeader.Deserialize(stream);
      _pseudoPointData = Structure.DeserializeArray<PseudoPointData>(stream, 
        NumberOfPoints);
    }

    public void Init()
    {
      Structure.InitFields(this);
      this.PseudoPointData = Structure.NewArray<PseudoPointData>(NumberOfPoints);
    }

  }//class
}//namespace
