/*
 * XML names for a stored panel: the panel element name and its name, address, ip, userCode and
 * port names.
 */
namespace Fenrevel.Link.Core.Xml
{
    public static class Attributes
    {
        public const string ElementName = "panel";

        public const string Name = "name";
        public const string Address = "address";
        public const string IPAddress = "ip";
        public const string UserCode = "userCode";
        public const string Port = "port";
    }
}
