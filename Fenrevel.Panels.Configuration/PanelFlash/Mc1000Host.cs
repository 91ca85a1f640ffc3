/*
 * Device record for a host, made of a device header, two ClientData entries and eight reserved
 * ushort values. The three parts are written and read in the same order, and each ClientData
 * handles its own name, flags and reserved block. Init prepares the fields and then creates the
 * two-entry Clients array; the reserved array is not sized in that method.
 */
using System.IO;

namespace Fenrevel.Panels.Configuration.PanelFlash {
    public sealed class Mc1000Host : IFlashDeviceRecord {
        // Fields ====================
        private const int MaximumMc1000ClientConnections = 2;              
        private const int ReservedSize = 8;                                

        private PDeviceFlashHeader _deviceHeader;                          
        private ClientData[] _clients;                                     
        private ushort[] _reservedBytes;                                   
        public Mc1000Host() { }

        // Properties ================

        public FlashHeader Header {
            get { return _deviceHeader.Header; }
            set { _deviceHeader.Header = value; }
        }

        public PDeviceFlashHeader DeviceHeader {
            get { return _deviceHeader; }
            set { _deviceHeader = value; }
        }

        public ClientData[] Clients {
            get { return _clients; }
            set { _clients = value; }
        }

        public ushort[] ReservedBytes {
            get { return _reservedBytes; }
            set { _reservedBytes = value; }
        }

        // Public Methods ============

        public void Serialize(Stream stream) {
            _deviceHeader.Serialize(stream);

            Structure.SerializeArray(stream, _clients, MaximumMc1000ClientConnections);

            Structure.SerializeIntArray(stream, _reservedBytes, ReservedSize, typeof(ushort));
        }

        public void Deserialize(Stream stream) {
            _deviceHeader = new PDeviceFlashHeader();
            _deviceHeader.Deserialize(stream);

            _clients = Structure.DeserializeArray<ClientData>(stream, MaximumMc1000ClientConnections);

            _reservedBytes = Structure.DeserializeIntArray<ushort>(stream, ReservedSize, typeof(ushort));
        }

        public void Init() {
            Structure.InitFields(this);

            Clients = Structure.NewArray<ClientData>(MaximumMc1000ClientConnections);
        }
    }
}
