/*
 * Settings store for a link. It exposes the stored devices, writes a link with its panels, and
 * generates the matching XML document.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using Fenrevel.Link.Core;
using Fenrevel.Link.Core.Xml;

namespace Fenrevel.RennoVex.IntelliViewLink.Xml
{
    interface ILinkSettings
    {
        IReadOnlyCollection<Device> Devices { get; }
        void Write(Link? link, IEnumerable<Fenrevel.Link.Core.Xml.Panel>? panels);
        XDocument GenerateXml(Link? link, IEnumerable<Fenrevel.Link.Core.Xml.Panel>? panels);
    }
}
