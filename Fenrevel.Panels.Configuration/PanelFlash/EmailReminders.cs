/*
 * Holds a reminder-email record made of a header, 40 address entries, one body string and 8
 * reminder entries. Serialize and Deserialize process these four parts in that order with the same
 * counts, and Deserialize creates a fresh FlashHeader before reading into it. Init prepares the
 * fields and then creates the address and reminder arrays at their fixed sizes; the body string
 * gets no extra setup there.
 */
using System.IO;

namespace Fenrevel.Panels.Configuration.PanelFlash {
    public sealed class EmailReminders : IFlashRecord {
        // Fields ====================

        private const int MaximumReminderEmailAddresses = 40;              
        /// <summary>
        /// Length argument for the single body string, which this class keeps as one field for the
        /// whole record rather than one per reminder entry.
        /// </summary>
        private const int MaximumReminderEmailTextLength = 2000;           
        private const int MaximumReminderEmails = 8;                       

        private FlashHeader _header;                                       
        private EmailAddress[] _reminderEmailAddresses;                    
        private string _reminderEmailBodies;                               
        private ReminderEmail[] _reminderEmails;                           
        public EmailReminders() { }

        // Properties ================

        public FlashHeader Header {
            get { return _header; }
            set { _header = value; }
        }

        public EmailAddress[] ReminderEmailAddresses {
            get { return _reminderEmailAddresses; }
            set { _reminderEmailAddresses = value; }
        }

        public string ReminderEmailBodies {
            get { return _reminderEmailBodies; }
            set { _reminderEmailBodies = value; }
        }

        public ReminderEmail[] ReminderEmails {
            get { return _reminderEmails; }
            set { _reminderEmails = value; }
        }

        // Public Methods ============

        public void Serialize(Stream stream) {
            _header.Serialize(stream);

            Structure.SerializeArray(stream, _reminderEmailAddresses, MaximumReminderEmailAddresses);

            Structure.SerializeString(stream, _reminderEmailBodies, MaximumReminderEmailTextLength);

            Structure.SerializeArray(stream, _reminderEmails, MaximumReminderEmails);
        }

        public void Deserialize(Stream stream) {
            // A new header object is created on each read, so a FlashHeader obtained earlier
            // through Header is not updated by this call.
            _header = new FlashHeader();
            _header.Deserialize(stream);

            _reminderEmailAddresses = Structure.DeserializeArray<EmailAddress>(stream, MaximumReminderEmailAddresses);

            _reminderEmailBodies = Structure.DeserializeString(stream, MaximumReminderEmailTextLength);

            _reminderEmails = Structure.DeserializeArray<ReminderEmail>(stream, MaximumReminderEmails);
        }

        public void Init() {
            Structure.InitFields(this);

            ReminderEmailAddresses = Structure.NewArray<EmailAddress>(MaximumReminderEmailAddresses);

            ReminderEmails = Structure.NewArray<ReminderEmail>(MaximumReminderEmails);
        }
    }
}
