/*
 * Device record that pairs a device header with a connection setting and eight reserved ushort
 * values. Serialize writes the header, the connection and the reserved block. Deserialize reads
 * them back in the same order, creating a new PDeviceFlashHeader first. Init only calls InitFields
 * and allocates no arrays itself.
 */
using System.IO;

namespace Fenrevel.Panels.Configuration.PanelFlash {
    public sealed class Mc1000Client : IFlashDeviceRecord {
        // Fields ====================
        private const int ReservedSize = 8;                                

        private PDeviceFlashHeader _deviceHeader;                          
        private Mc1000ClientConnection _clientConnection;                  
        private ushort[] _reservedBytes;                                   
        public Mc1000Client() { }

        // Properties ================

        public FlashHeader Header {
            get { return _deviceHeader.Header; }
            set { _deviceHeader.Header = value; }
        }

        public PDeviceFlashHeader DeviceHeader {
            get { return _deviceHeader; }
            set { _deviceHeader = value; }
        }

        public Mc1000ClientConnection ClientConnection {
            get { return _clientConnection; }
            set { _clientConnection = value; }
        }

        public ushort[] ReservedBytes {
            get { return _reservedBytes; }
            set { _reservedBytes = value; }
        }

        // Public Methods ============

        public void Serialize(Stream stream) {
            _deviceHeader.Serialize(stream);

            // The connection enum is written with byte as its wire type and read back the same way
            // in Deserialize, so a change of type here must be made on both sides.
            Structure.SerializeInt(stream, _clientConnection, typeof(byte));

            Structure.SerializeIntArray(stream, _reservedBytes, ReservedSize, typeof(ushort));
        }

        public void Deserialize(Stream stream) {
            _deviceHeader = new PDeviceFlashHeader();
            _deviceHeader.Deserialize(stream);

            _clientConnection = Structure.DeserializeInt<Mc1000ClientConnection>(stream, typeof(byte));

            _reservedBytes = Structure.DeserializeIntArray<ushort>(stream, ReservedSize, typeof(ushort));
        }

        public void Init() {
            Structure.InitFields(this);
        }
    }
}
