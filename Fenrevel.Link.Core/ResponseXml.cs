/*
 * Holds the XML names used for recipient entries in responses: the element name plus the instance
 * and address names.
 */
namespace Fenrevel.Link.Core
{
    public static class ResponseXml
    {
        internal static class Recipient
        {
            public const string Name = "recipient";
            public const string Instance = "instance";
            public const string Address = "address";
        }
    }
}
