/*
 * Defines the network layout record and the two entry types it contains. NetworkDefinition writes
 * a header, a server port and a client port, 64 reserved ushort values, then 250 PanelDefinition
 * entries and 250 BuildingDefinition entries, and Deserialize reads them back in that same order.
 * Each PanelDefinition and BuildingDefinition serializes its own fields, so the outer record only
 * passes down the stream and the entry count. Each class's Init calls Structure.InitFields first
 * and then creates any arrays it needs at their fixed sizes.
 */
using System.IO;

namespace Fenrevel.Panels.Configuration.PanelFlash {
    /// <summary>
    /// One panel entry: a name, a building assignment, a 32-byte reporting mask, a flag set, an IP
    /// value and a reserved ushort, written and read in that order.
    /// </summary>
    public sealed class PanelDefinition : IFlashSerializable {
        // Fields ====================
        private const int PanelNameLength = 17;                            
        /// <summary>
        /// Public length of ReportingMask; it is passed to both stream calls and used to allocate
        /// the mask in Init.
        /// </summary>
        public const int BuildingMapSize = 32;                             

        private string _panelName;                                         
        private byte _buildingAssignment;                                  
        private byte[] _reportingMask;                                     
        private NetworkPanelFlags _flags;                                  
        private uint _localIPCopy;                                         
        private ushort _reserved;                                          
        public PanelDefinition() { }

        // Properties ================

        public string PanelName {
            get { return _panelName; }
            set { _panelName = value; }
        }

        public byte BuildingAssignment {
            get { return _buildingAssignment; }
            set { _buildingAssignment = value; }
        }

        public byte[] ReportingMask {
            get { return _reportingMask; }
            set { _reportingMask = value; }
        }

        public NetworkPanelFlags Flags {
            get { return _flags; }
            set { _flags = value; }
        }

        public uint LocalIPCopy {
            get { return _localIPCopy; }
            set { _localIPCopy = value; }
        }

        public ushort Reserved {
            get { return _reserved; }
            set { _reserved = value; }
        }

        // Public Methods ============

        public void Serialize(Stream stream) {
            Structure.SerializeString(stream, _panelName, PanelNameLength);

            // Wire types per field are byte for the building assignment, ushort for the flags and
            // the reserved value, and uint for the IP copy; Deserialize must use the same types in
            // the same order.
            Structure.SerializeInt(stream, _buildingAssignment, typeof(byte));

            Structure.SerializeIntArray(stream, _reportingMask, BuildingMapSize, typeof(byte));

            Structure.SerializeInt(stream, _flags, typeof(ushort));

            Structure.SerializeInt(stream, _localIPCopy, typeof(uint));

            Structure.SerializeInt(stream, _reserved, typeof(ushort));
        }

        public void Deserialize(Stream stream) {
            _panelName = Structure.DeserializeString(stream, PanelNameLength);

            _buildingAssignment = Structure.DeserializeInt<byte>(stream, typeof(byte));

            _reportingMask = Structure.DeserializeIntArray<byte>(stream, BuildingMapSize, typeof(byte));

            _flags = Structure.DeserializeInt<NetworkPanelFlags>(stream, typeof(ushort));

            _localIPCopy = Structure.DeserializeInt<uint>(stream, typeof(uint));

            _reserved = Structure.DeserializeInt<ushort>(stream, typeof(ushort));
        }

        /// <summary>
        /// InitFields runs before the reporting mask is created, so the 32-byte array assigned
        /// after it is the final value.
        /// </summary>
        public void Init() {
            Structure.InitFields(this);

            ReportingMask = new byte[BuildingMapSize];
        }
    }
    /// <summary>
    /// One building entry: a name with length argument 17, a ushort-typed flag set and a ushort
    /// reserved value. Init only calls InitFields because this class has no arrays to size.
    /// </summary>
    public sealed class BuildingDefinition : IFlashSerializable {
        // Fields ====================
        private const int BuildingNameLength = 17;                         

        private string _buildingName;                                      
        private NetworkBuildingFlags _flags;                               
        private ushort _reserved;                                          
        public BuildingDefinition() { }

        // Properties ================

        public string BuildingName {
            get { return _buildingName; }
            set { _buildingName = value; }
        }

        public NetworkBuildingFlags Flags {
            get { return _flags; }
            set { _flags = value; }
        }

        public ushort Reserved {
            get { return _reserved; }
            set { _reserved = value; }
        }

        // Public Methods ============

        public void Serialize(Stream stream) {
            Structure.SerializeString(stream, _buildingName, BuildingNameLength);

            Structure.SerializeInt(stream, _flags, typeof(ushort));

            Structure.SerializeInt(stream, _reserved, typeof(ushort));
        }

        public void Deserialize(Stream stream) {
            _buildingName = Structure.DeserializeString(stream, BuildingNameLength);

            _flags = Structure.DeserializeInt<NetworkBuildingFlags>(stream, typeof(ushort));

            _reserved = Structure.DeserializeInt<ushort>(stream, typeof(ushort));
        }

        public void Init() {
            Structure.InitFields(this);
        }
    }
    /// <summary>
    /// Top-level network record whose two entry arrays are each capped by their own constant of
    /// 250.
    /// </summary>
    public sealed class NetworkDefinition : IFlashRecord {
        // Fields ====================
        private const int DefaultServerPort = 40001;                       
        private const int DefaultClientPort = 40000;                       
        private const int NetworkPanelMax = 250;                           
        private const int NetworkBuildingMax = 250;                        
        private const int NetworkPanelIdMax = 251;                         
        /// <summary>
        /// Count of reserved ushort values written between the client port and the panel entries.
        /// </summary>
        private const int ReservedSize = 64;                               

        private FlashHeader _header;                                       
        private ushort _serverPort;                                        
        private ushort _clientPort;                                        
        /// <summary>
        /// Reserved block; the count passed to the stream calls comes from ReservedSize, which is
        /// 64.
        /// </summary>
        private ushort[] _unused;                                          
        private PanelDefinition[] _panels;                                 
        private BuildingDefinition[] _buildings;                           
        public NetworkDefinition() { }

        // Properties ================

        public FlashHeader Header {
            get { return _header; }
            set { _header = value; }
        }

        public ushort ServerPort {
            get { return _serverPort; }
            set { _serverPort = value; }
        }

        public ushort ClientPort {
            get { return _clientPort; }
            set { _clientPort = value; }
        }

        public ushort[] Unused {
            get { return _unused; }
            set { _unused = value; }
        }

        public PanelDefinition[] Panels {
            get { return _panels; }
            set { _panels = value; }
        }

        public BuildingDefinition[] Buildings {
            get { return _buildings; }
            set { _buildings = value; }
        }

        // Public Methods ============

        public void Serialize(Stream stream) {
            _header.Serialize(stream);

            Structure.SerializeInt(stream, _serverPort, typeof(ushort));

            Structure.SerializeInt(stream, _clientPort, typeof(ushort));

            // Position matters here: the reserved block sits between the ports and the panel
            // entries, so Deserialize must read it at the same point or every panel field after it
            // shifts.
            Structure.SerializeIntArray(stream, _unused, ReservedSize, typeof(ushort));

            Structure.SerializeArray(stream, _panels, NetworkPanelMax);

            Structure.SerializeArray(stream, _buildings, NetworkBuildingMax);
        }

        public void Deserialize(Stream stream) {
            // A new FlashHeader is created before reading, so objects returned earlier by Header
            // are left unchanged.
            _header = new FlashHeader();
            _header.Deserialize(stream);

            _serverPort = Structure.DeserializeInt<ushort>(stream, typeof(ushort));

            _clientPort = Structure.DeserializeInt<ushort>(stream, typeof(ushort));

            _unused = Structure.DeserializeIntArray<ushort>(stream, ReservedSize, typeof(ushort));

            _panels = Structure.DeserializeArray<PanelDefinition>(stream, NetworkPanelMax);

            _buildings = Structure.DeserializeArray<BuildingDefinition>(stream, NetworkBuildingMax);
        }

        /// <summary>
        /// Creates the two 250-entry arrays after InitFields has run.
        /// </summary>
        public void Init() {
            Structure.InitFields(this);

            Panels = Structure.NewArray<PanelDefinition>(NetworkPanelMax);

            Buildings = Structure.NewArray<BuildingDefinition>(NetworkBuildingMax);
        }
    }
}
