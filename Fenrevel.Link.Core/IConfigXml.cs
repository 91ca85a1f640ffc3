/*
 * Loads configuration XML and saves it from a link element plus panel elements.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace Fenrevel.Link.Core
{
    public interface IConfigXml
    {
        XDocument Load();

        void Save(XElement link, IEnumerable<XElement> panels);
    }
}
