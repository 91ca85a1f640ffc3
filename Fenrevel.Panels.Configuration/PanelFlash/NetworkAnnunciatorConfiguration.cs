/*
 * Describes one annunciator entry as two custom message strings and a 32-entry byte building map.
 * Both messages use the same length argument, and the three fields are written and read in the
 * same order. Init prepares the fields and then creates a zeroed 32-byte map.
 */
using System.IO;

namespace Fenrevel.Panels.Configuration.PanelFlash {
    public sealed class NetworkAnnunciatorConfiguration : IFlashSerializable {
        // Fields ====================
        private const int CustomMessageSize = 41;                          

        private string _customMessage1;                                    
        private string _customMessage2;                                    
        private byte[] _buildingMap;                                       
        public NetworkAnnunciatorConfiguration() { }

        // Properties ================

        public string CustomMessage1 {
            get { return _customMessage1; }
            set { _customMessage1 = value; }
        }

        public string CustomMessage2 {
            get { return _customMessage2; }
            set { _customMessage2 = value; }
        }

        public byte[] BuildingMap {
            get { return _buildingMap; }
            set { _buildingMap = value; }
        }

        // Public Methods ============

        public void Serialize(Stream stream) {
            Structure.SerializeString(stream, _customMessage1, CustomMessageSize);

            Structure.SerializeString(stream, _customMessage2, CustomMessageSize);

            // The map length is the literal 32 here, in Deserialize and in Init, and all three
            // must agree; it matches BuildingMap and PanelDefinition.BuildingMapSize.
            Structure.SerializeIntArray(stream, _buildingMap, 32, typeof(byte));
        }

        public void Deserialize(Stream stream) {
            _customMessage1 = Structure.DeserializeString(stream, CustomMessageSize);

            _customMessage2 = Structure.DeserializeString(stream, CustomMessageSize);

            _buildingMap = Structure.DeserializeIntArray<byte>(stream, 32, typeof(byte));
        }

        public void Init() {
            Structure.InitFields(this);

            BuildingMap = new byte[32];
        }
    }
}
