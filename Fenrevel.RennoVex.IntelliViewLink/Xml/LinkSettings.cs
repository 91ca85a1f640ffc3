/*
 * Reads and writes the link and its panels through IConfigXml. Devices reloads the document on
 * every access and lists account elements before panel elements. Write saves and GenerateXml only
 * builds a document, both from the same element conversion.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Fenrevel.Link.Core;
using Fenrevel.Link.Core.Xml;

namespace Fenrevel.RennoVex.IntelliViewLink.Xml
{
    /// <summary>
    /// The link and its panels, kept in the configuration file.
    /// </summary>
    sealed class LinkSettings : ILinkSettings
    {
        readonly IConfigXml _configXml;

        public LinkSettings(IConfigXml configXml) => _configXml = configXml;

        public IReadOnlyCollection<Device> Devices
        {
            get
            {
                // Load runs on each read of the property, so callers get a new list reflecting the
                // file at that moment.
                var root = _configXml.Load().Root;
                return root.Elements(Link.ElementName).Select(e => (Device)new Link(e))
                           .Concat(root.Elements(Attributes.ElementName).Select(e => new Fenrevel.Link.Core.Xml.Panel(e)))
                           .ToList();
            }
        }

        /// <summary>
        /// A null link is passed on as null and null panels give a null sequence; how either is
        /// stored is decided by Save.
        /// </summary>
        public void Write(Link? link, IEnumerable<Fenrevel.Link.Core.Xml.Panel>? panels) => _configXml.Save(link?.ToXml(), ToXml(panels));

        public XDocument GenerateXml(Link? link, IEnumerable<Fenrevel.Link.Core.Xml.Panel>? panels) => ConfigXml.CreateXmlDocument(link?.ToXml(), ToXml(panels));

        /// <summary>
        /// Each panel becomes one element: the serial number goes into the Address attribute, null
        /// strings become empty, and the port is formatted through ToStringInvariant.
        /// </summary>
        static IEnumerable<XElement> ToXml(IEnumerable<Fenrevel.Link.Core.Xml.Panel>? panels) =>
            panels?.Select(p => new XElement(Attributes.ElementName,
                new XAttribute(Attributes.Name, p.Name ?? string.Empty),
                new XAttribute(Attributes.Address, p.SerialNumber ?? string.Empty),
                new XAttribute(Attributes.IPAddress, p.IPAddress ?? string.Empty),
                new XAttribute(Attributes.UserCode, p.UserCode ?? string.Empty),
                new XAttribute(Attributes.Port, p.Port.ToStringInvariant())));
    }
}
