/*
 * Distinguishes two device kinds, link and panel, for the XML configuration.
 */
namespace Fenrevel.Link.Core.Xml
{
    public enum DeviceType
    {
        Link,
        Panel
    }
}
