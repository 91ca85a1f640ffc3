/*
 * Represents a device record made of a device header followed by 48 point entries. Serialize
 * writes the header and then the points. Deserialize creates a new header, reads into it and then
 * reads the points in the same order. Init prepares the fields and then creates a 48-entry Points
 * array.
 */
using System.IO;

namespace Fenrevel.Panels.Configuration.PanelFlash {
    public sealed class Led16 : IFlashDeviceWithPointsRecord {
        // Fields ====================
        public const int MaxPointCount = 48;                               

        private PDeviceFlashHeader _deviceHeader;                          
        private PointData[] _points;                                       
        public Led16() { }

        // Properties ================

        public FlashHeader Header {
            get { return _deviceHeader.Header; }
            set { _deviceHeader.Header = value; }
        }

        public PDeviceFlashHeader DeviceHeader {
            get { return _deviceHeader; }
            set { _deviceHeader = value; }
        }

        public PointData[] Points {
            get { return _points; }
            set { _points = value; }
        }

        // Public Methods ============

        public void Serialize(Stream stream) {
            _deviceHeader.Serialize(stream);

            Structure.SerializeArray(stream, _points, MaxPointCount);
        }

        public void Deserialize(Stream stream) {
            _deviceHeader = new PDeviceFlashHeader();
            _deviceHeader.Deserialize(stream);

            _points = Structure.DeserializeArray<PointData>(stream, MaxPointCount);
        }

        public void Init() {
            Structure.InitFields(this);

            Points = Structure.NewArray<PointData>(MaxPointCount);
        }
    }
}
