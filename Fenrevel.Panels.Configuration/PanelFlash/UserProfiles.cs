/*
 * Record holding a header and ten UserProfile entries. Serialize and Deserialize handle the header
 * first and then the entries with a count of ten, and Init creates the ten-entry array after
 * InitFields.
 */
using System.IO;

namespace Fenrevel.Panels.Configuration.PanelFlash {
    public sealed class UserProfiles : IFlashRecord {
        // Fields ====================
        public const int MaximumUserProfiles = 10;                         

        private FlashHeader _header;                                       
        private UserProfile[] _profiles;                                   
        public UserProfiles() { }

        // Properties ================

        public FlashHeader Header {
            get { return _header; }
            set { _header = value; }
        }

        public UserProfile[] Profiles {
            get { return _profiles; }
            set { _profiles = value; }
        }

        // Public Methods ============

        public void Serialize(Stream stream) {
            _header.Serialize(stream);

            Structure.SerializeArray(stream, _profiles, MaximumUserProfiles);
        }

        public void Deserialize(Stream stream) {
            // Replaces the header object instead of filling the existing one.
            _header = new FlashHeader();
            _header.Deserialize(stream);

            _profiles = Structure.DeserializeArray<UserProfile>(stream, MaximumUserProfiles);
        }

        public void Init() {
            Structure.InitFields(this);

            Profiles = Structure.NewArray<UserProfile>(MaximumUserProfiles);
        }
    }
}
