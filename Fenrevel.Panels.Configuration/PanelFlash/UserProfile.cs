/*
 * Represents one user entry as a username, a user code and a set of access flags, written and read
 * field by field in that order. The two strings use different length arguments, 21 and 9, and the
 * flags use ulong as their wire type. Init only calls InitFields.
 */
using System.IO;

namespace Fenrevel.Panels.Configuration.PanelFlash {
    public sealed class UserProfile : IFlashSerializable {
        // Fields ====================

        private const int StandardTextLength = 21;                         
        /// <summary>
        /// Length argument for UserCode, separate from the 21 used for Username; the same value is
        /// passed on write and on read.
        /// </summary>
        private const int UserCodeLength = 9;                              

        private string _username;                                          
        private string _userCode;                                          
        private UserProfileAccessFlags _accessFlags;                       
        public UserProfile() { }

        // Properties ================

        public string Username {
            get { return _username; }
            set { _username = value; }
        }

        public string UserCode {
            get { return _userCode; }
            set { _userCode = value; }
        }

        public UserProfileAccessFlags AccessFlags {
            get { return _accessFlags; }
            set { _accessFlags = value; }
        }

        // Public Methods ============

        public void Serialize(Stream stream) {
            Structure.SerializeString(stream, _username, StandardTextLength);

            Structure.SerializeString(stream, _userCode, UserCodeLength);

            // The ulong wire type gives the flag set room for 64 bit positions, and Deserialize
            // must read it back with the same type.
            Structure.SerializeInt(stream, _accessFlags, typeof(ulong));
        }

        public void Deserialize(Stream stream) {
            _username = Structure.DeserializeString(stream, StandardTextLength);

            _userCode = Structure.DeserializeString(stream, UserCodeLength);

            _accessFlags = Structure.DeserializeInt<UserProfileAccessFlags>(stream, typeof(ulong));
        }

        public void Init() {
            Structure.InitFields(this);
        }
    }
}
