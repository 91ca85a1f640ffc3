/*
 * Holds one point's record and reads or writes it as fields in a fixed order. The name comes
 * first, at the standard text length it shares with PanelFlash.PointData. Function and flags
 * follow as one byte each, then the zone assignment count and index as two bytes each. Serialize
 * and Deserialize must list the same fields at the same widths in the same order, or every field
 * after a mismatch is taken from the wrong bytes.
 */
using System.IO;

namespace Fenrevel.Panels.Configuration.PanelFlash.Gen1
{
    internal sealed class PointData : IFlashSerializable
    {
        private string _name;
        private PadDevicePointFunction _function;
        private PointDataFlags _flags;
        /// <summary>
        /// The count and the index each take two bytes on the stream, so neither can go above
        /// 65535.
        /// </summary>
        private ushort _zoneAssignmentCount;
        private ushort _zoneAssignmentIndex;


        /// <summary>
        /// A string of length 20 - string is missing a NULL terminator.
        /// </summary>
        public string Name
        {
            get => _name;
            set => _name = value;
        }

        public PadDevicePointFunction Function
        {
            get => _function;
            set => _function = value;
        }

        public PointDataFlags Flags
        {
            get => _flags;
            set => _flags = value;
        }

        public ushort ZoneAssignmentCount
        {
            get => _zoneAssignmentCount;
            set => _zoneAssignmentCount = value;
        }

        public ushort ZoneAssignmentIndex
        {
            get => _zoneAssignmentIndex;
            set => _zoneAssignmentIndex = value;
        }


        public void Serialize(Stream stream)
        {
            Structure.SerializeString(stream, _name, PanelFlash.PointData.StandardTextLength);
            Structure.SerializeInt(stream, _function, typeof(byte));
            Structure.SerializeInt(stream, _flags, typeof(byte));
            Structure.SerializeInt(stream, _zoneAssignmentCount, typeof(ushort));
            Structure.SerializeInt(stream, _zoneAssignmentIndex, typeof(ushort));
        }
        /// <summary>
        /// Overwrites every field with what the stream gives, reading in the same order Serialize
        /// writes.
        /// </summary>
        public void Deserialize(Stream stream)
        {
            _name = Structure.DeserializeString(stream, PanelFlash.PointData.StandardTextLength);
            _function = Structure.DeserializeInt<PadDevicePointFunction>(stream, typeof(byte));
            _flags = Structure.DeserializeInt<PointDataFlags>(stream, typeof(byte));
            _zoneAssignmentCount = Structure.DeserializeInt<ushort>(stream, typeof(ushort));
            _zoneAssignmentIndex = Structure.DeserializeInt<ushort>(stream, typeof(ushort));
        }
        /// <summary>
        /// Calls only InitFields, because this record holds no array to allocate, unlike
        /// SystemOptions and Zone.
        /// </summary>
        public void Init()
        {
            Structure.InitFields(this);
        }
    }
}
