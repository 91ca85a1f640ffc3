/*
 * Record holding a header and 32 annunciator configuration entries. Serialize and Deserialize
 * handle the header first and then the entries, using the same count. Init prepares the fields and
 * creates the 32-entry array.
 */
using System.IO;

namespace Fenrevel.Panels.Configuration.PanelFlash {
    public sealed class NetworkAnnunciator : IFlashRecord {
        // Fields ====================
        private const int AnnunciatorMax = 32;                             

        private FlashHeader _header;                                       
        private NetworkAnnunciatorConfiguration[] _configurations;         
        public NetworkAnnunciator() { }

        // Properties ================

        public FlashHeader Header {
            get { return _header; }
            set { _header = value; }
        }

        public NetworkAnnunciatorConfiguration[] Configurations {
            get { return _configurations; }
            set { _configurations = value; }
        }

        // Public Methods ============

        public void Serialize(Stream stream) {
            _header.Serialize(stream);

            Structure.SerializeArray(stream, _configurations, AnnunciatorMax);
        }

        public void Deserialize(Stream stream) {
            // Deserialize replaces the header object rather than filling the existing one.
            _header = new FlashHeader();
            _header.Deserialize(stream);

            _configurations = Structure.DeserializeArray<NetworkAnnunciatorConfiguration>(stream, AnnunciatorMax);
        }

        public void Init() {
            Structure.InitFields(this);

            Configurations = Structure.NewArray<NetworkAnnunciatorConfiguration>(AnnunciatorMax);
        }
    }
}
