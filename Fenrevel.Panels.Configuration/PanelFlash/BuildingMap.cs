/*
 * Holds one table of 32 byte values and moves it to and from a stream. Serialize and Deserialize
 * both pass the literal 32 with byte as the wire type, and Init replaces the table with a fresh
 * zeroed array of that same length.
 */
using System.IO;

namespace Fenrevel.Panels.Configuration.PanelFlash {
    public sealed class BuildingMap : IFlashSerializable {
        // Fields ====================

        private byte[] _buildingAssignments;                               
        public BuildingMap() { }

        // Properties ================

        public byte[] BuildingAssignments {
            get { return _buildingAssignments; }
            set { _buildingAssignments = value; }
        }

        // Public Methods ============

        public void Serialize(Stream stream) {
            Structure.SerializeIntArray(stream, _buildingAssignments, 32, typeof(byte));
        }

        public void Deserialize(Stream stream) {
            _buildingAssignments = Structure.DeserializeIntArray<byte>(stream, 32, typeof(byte));
        }

        public void Init() {
            Structure.InitFields(this);

            BuildingAssignments = new byte[32];
        }
    }
}
