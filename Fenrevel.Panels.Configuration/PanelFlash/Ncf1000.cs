/*
 * Device record with the same layout as Nce1000: a device header, a nested EthernetOptions, a
 * byte-typed topology mode, four byte-typed port speeds, a byte-typed configuration value, three
 * reserved bytes and eight reserved uints. Serialize and Deserialize handle the seven parts in the
 * same order. Deserialize creates new header and options objects before reading into them, so
 * references taken earlier through DeviceHeader or Options keep their old contents. Init prepares
 * the fields and then creates the four-entry PortSpeeds array.
 */
using System.IO;

namespace Fenrevel.Panels.Configuration.PanelFlash {
    public sealed class Ncf1000 : IFlashDeviceRecord {
        // Fields ====================
        private const int BytesReserved = 3;                               
        private const int UintsReserved = 8;                               
        /// <summary>
        /// Sets the port-speed count on both stream calls and the length of the array built in
        /// Init; all three uses must agree.
        /// </summary>
        private const int TotalPorts = 4;                                  

        private PDeviceFlashHeader _deviceHeader;                          
        private EthernetOptions _options;                                  
        private NetworkTopology _mode;                                     
        private PortSpeed[] _portSpeeds;                                   
        private NetworkConfiguration _configuration;                       
        private byte[] _reservedBytes;                                     
        private uint[] _reservedUints;                                     
        public Ncf1000() { }

        // Properties ================

        public FlashHeader Header {
            get { return _deviceHeader.Header; }
            set { _deviceHeader.Header = value; }
        }

        public PDeviceFlashHeader DeviceHeader {
            get { return _deviceHeader; }
            set { _deviceHeader = value; }
        }

        public EthernetOptions Options {
            get { return _options; }
            set { _options = value; }
        }

        public NetworkTopology Mode {
            get { return _mode; }
            set { _mode = value; }
        }

        public PortSpeed[] PortSpeeds {
            get { return _portSpeeds; }
            set { _portSpeeds = value; }
        }

        public NetworkConfiguration Configuration {
            get { return _configuration; }
            set { _configuration = value; }
        }

        public byte[] ReservedBytes {
            get { return _reservedBytes; }
            set { _reservedBytes = value; }
        }

        public uint[] ReservedUints {
            get { return _reservedUints; }
            set { _reservedUints = value; }
        }

        // Public Methods ============

        public void Serialize(Stream stream) {
            _deviceHeader.Serialize(stream);

            // Called on the existing object, so Options has to be assigned before Serialize runs;
            // Deserialize meets this by creating a new EthernetOptions itself.
            _options.Serialize(stream);

            Structure.SerializeInt(stream, _mode, typeof(byte));

            Structure.SerializeIntArray(stream, _portSpeeds, TotalPorts, typeof(byte));

            Structure.SerializeInt(stream, _configuration, typeof(byte));

            Structure.SerializeIntArray(stream, _reservedBytes, BytesReserved, typeof(byte));

            Structure.SerializeIntArray(stream, _reservedUints, UintsReserved, typeof(uint));
        }

        public void Deserialize(Stream stream) {
            _deviceHeader = new PDeviceFlashHeader();
            _deviceHeader.Deserialize(stream);

            _options = new EthernetOptions();
            _options.Deserialize(stream);

            _mode = Structure.DeserializeInt<NetworkTopology>(stream, typeof(byte));

            _portSpeeds = Structure.DeserializeIntArray<PortSpeed>(stream, TotalPorts, typeof(byte));

            _configuration = Structure.DeserializeInt<NetworkConfiguration>(stream, typeof(byte));

            _reservedBytes = Structure.DeserializeIntArray<byte>(stream, BytesReserved, typeof(byte));

            _reservedUints = Structure.DeserializeIntArray<uint>(stream, UintsReserved, typeof(uint));
        }

        public void Init() {
            Structure.InitFields(this);

            PortSpeeds = new PortSpeed[TotalPorts];
        }
    }
}
