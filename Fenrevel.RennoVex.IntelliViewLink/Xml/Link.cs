/*
 * Maps the link's account element in config.xml to a Device of type Link and back. Reading takes
 * the name, email and password attributes, and writing always emits all three.
 */
using System.Xml.Linq;
using Fenrevel.Link.Core.Xml;

namespace Fenrevel.RennoVex.IntelliViewLink.Xml
{
    /// <summary>
    /// The link's account in the XML configuration: its name and the remote system's sign-in.
    /// </summary>
    sealed class Link : Device
    {
        public const string ElementName = "account";
        const string EmailAttribute = "email";
        const string PasswordAttribute = "password";

        /// <summary>
        /// The explicit string cast of a missing attribute gives null rather than throwing, so an
        /// incomplete element still builds a Link.
        /// </summary>
        public Link(XElement model)
            : this((string)model.Attribute(Attributes.Name), (string)model.Attribute(EmailAttribute), (string)model.Attribute(PasswordAttribute))
        {
        }

        public Link(string name, string email, string password)
            : base(name, DeviceType.Link)
        {
            Email = email;
            Password = password;
        }

        public string Email { get; set; }

        public string Password { get; set; }

        /// <summary>
        /// Null properties are written as empty strings, so a value read as null comes back as
        /// empty after a save and reload.
        /// </summary>
        public XElement ToXml() => new XElement(ElementName,
            new XAttribute(Attributes.Name, Name ?? string.Empty),
            new XAttribute(EmailAttribute, Email ?? string.Empty),
            new XAttribute(PasswordAttribute, Password ?? string.Empty));
    }
}
