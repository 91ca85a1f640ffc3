/*
 * Both documents come from callbacks that run again on every ContentsEqual call, so each
 * comparison uses fresh data. Equality is an ordinal match of the serialized text, so even
 * reordered attributes count as a change.
 */
using System;
using System.Xml.Linq;

namespace Fenrevel.Link.Core
{
    public sealed class ConfigurationXmlComparer : IConfigurationXmlComparer
    {
        private readonly Func<XDocument> _getNewXml;
        private readonly Func<XDocument> _getCurrentXml;

        public ConfigurationXmlComparer(Func<XDocument> getNewXml, Func<XDocument> getCurrentXml)
        {
            _getNewXml = getNewXml;
            _getCurrentXml = getCurrentXml;
        }

        public bool ContentsEqual() => _getCurrentXml().ToString().Equals(_getNewXml().ToString(), StringComparison.Ordinal);
    }
}
