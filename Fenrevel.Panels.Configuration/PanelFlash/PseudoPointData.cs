/*
 * Describes one pseudo point as a fixed-layout flash entry: a name, then a zone number, zone
 * style, panel id, flags, and an assignment count and index. Serialize and Deserialize walk the
 * fields in the same order at the same widths, which keeps the written and read layouts in step.
 * Init passes the object to Structure.InitFields and makes no arrays of its own.
 */
using System;
using System.IO;

namespace Fenrevel.Panels.Configuration.PanelFlash
{
  public sealed class PseudoPointData : IFlashSerializable
  {
    string _name;
    ushort _zoneNumber;
    /// <summary>
    /// Held as a ZoneStyle but written and read at byte width, so it has to fit in one byte.
    /// </summary>
    ZoneStyle _zoneStyle;
    byte _panelId;
    byte _flags;
    /// <summary>
    /// The count and index are separate 16-bit values, each from 0 to 65535.
    /// </summary>
    ushort _zoneAssignmentCount;
    ushort _zoneAssignmentIndex;

    public PseudoPointData()
    {
    }

    public string Name
    {
      get
      {
        return _name;
      }
      set
      {
        _name = value;
      }
    }

    public ushort ZoneNumber
    {
      get
      {
        return _zoneNumber;
      }
      set
      {
        _zoneNumber = value;
      }
    }

    public ZoneStyle ZoneStyle
    {
      get
      {
        return _zoneStyle;
      }
      set
      {
        _zoneStyle = value;
      }
    }

    public byte PanelId
    {
      get
      {
        return _panelId;
      }
      set
      {
        _panelId = value;
      }
    }

    public byte Flags
    {
      get
      {
        return _flags;
      }
      set
      {
        _flags = value;
      }
    }

    public ushort ZoneAssignmentCount
    {
      get
      {
        return _zoneAssignmentCount;
      }
      set
      {
        _zoneAssignmentCount = value;
      }
    }

    public ushort ZoneAssignmentIndex
    {
      get
      {
        return _zoneAssignmentIndex;
      }
      set
      {
        _zoneAssignmentIndex = value;
      }
    }

    public void Serialize(Stream stream)
    {
      // The name is handled with PointData.StandardTextLength as its length, in both directions,
      // so both sides must use the same constant.
      Structure.SerializeString(stream, _name, PointData.StandardTextLength);
      // After the name, the widths given by the type arguments add up to 2 + 1 + 1 + 1 + 2 + 2 = 9
      // bytes for the remaining fields.
      Structure.SerializeInt<ushort>(stream, _zoneNumber, typeof(ushort));
      Structure.SerializeInt<ZoneStyle>(stream, _zoneStyle, typeof(byte));
      Structure.SerializeInt<byte>(stream, _panelId, typeof(byte));
      Structure.SerializeInt<byte>(stream, _flags, typeof(byte));
      Structure.SerializeInt<ushort>(stream, _zoneAssignmentCount, typeof(ushort));
      Structure.SerializeInt<ushort>(stream, _zoneAssignmentIndex, typeof(ushort));
    }

    public void Deserialize(Stream stream)
    {
      _name = Structure.DeserializeString(stream, PointData.StandardTextLength);
      _zoneNumber = Structure.DeserializeInt<ushort>(stream, typeof(ushort));
      // Read at the same byte width used when writing, then returned as a ZoneStyle.
      _zoneStyle = Structure.DeserializeInt<ZoneStyle>(stream, typeof(byte));
      _panelId = Structure.DeserializeInt<byte>(stream, typeof(byte));
      _flags = Structure.DeserializeInt<byte>(stream, typeof(byte));
      _zoneAssignmentCount = Structure.DeserializeInt<ushort>(stream, typeof(ushort));
      // The order of these reads must match Serialize exactly; swapping two fields of the same
      // width would go unnoticed and give wrong values.
      _zoneAssignmentIndex = Structure.DeserializeInt<ushort>(stream, typeof(ushort));
    }

    public void Init()
    {
      Structure.InitFields(this);
    }  
  }
}
