/*
 * Describes one client entry as a name, a flag set and a reserved block, and writes and reads them
 * field by field through the Structure helpers. Serialize and Deserialize walk the fields in the
 * same order with the same lengths and wire types, so a change to one method must be mirrored in
 * the other. Init only calls InitFields; it creates no arrays itself.
 */
using System.IO;

namespace Fenrevel.Panels.Configuration.PanelFlash {
    public sealed class ClientData : IFlashSerializable {
        // Fields ====================
        private const int StandardTextLength = 21;                         
        private const int ReservedSize = 8;                                

        private string _name;                                              
        private ClientDataClientFlags _clientFlags;                        
        private ushort[] _reservedBytes;                                   
        public ClientData() { }

        // Properties ================

        public string Name {
            get { return _name; }
            set { _name = value; }
        }

        public ClientDataClientFlags ClientFlags {
            get { return _clientFlags; }
            set { _clientFlags = value; }
        }

        public ushort[] ReservedBytes {
            get { return _reservedBytes; }
            set { _reservedBytes = value; }
        }

        // Public Methods ============

        public void Serialize(Stream stream) {
            Structure.SerializeString(stream, _name, StandardTextLength);

            // The flags enum goes out with ushort as its wire type, and Deserialize reads it back
            // with the same type.
            Structure.SerializeInt(stream, _clientFlags, typeof(ushort));

            Structure.SerializeIntArray(stream, _reservedBytes, ReservedSize, typeof(ushort));
        }

        public void Deserialize(Stream stream) {
            _name = Structure.DeserializeString(stream, StandardTextLength);

            _clientFlags = Structure.DeserializeInt<ClientDataClientFlags>(stream, typeof(ushort));

            _reservedBytes = Structure.DeserializeIntArray<ushort>(stream, ReservedSize, typeof(ushort));
        }

        public void Init() {
            Structure.InitFields(this);
        }
    }
}
