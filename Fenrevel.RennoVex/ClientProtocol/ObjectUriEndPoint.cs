/*
 * Describes a network endpoint behind an object URI, with address, port, type and optional
 * credentials, and converts it into the native RoutingInfo used for route configuration.
 */
using Fenrevel.Network.Native;

namespace Fenrevel.RennoVex.ClientProtocol
{
    public sealed class ObjectUriEndPoint
    {
        public ObjectUriEndPoint(ObjectUri uri, ObjectType objectType, int port, string ipAddress, string username, string password)
        {
            Uri = uri;
            Type = objectType;
            IPAddress = ipAddress;
            Username = username;
            Password = password;
            Port = port;
        }

        /// <summary>
        /// Without credentials, username and password are set to empty strings rather than null.
        /// </summary>
        public ObjectUriEndPoint(ObjectUri uri, ObjectType objectType, int port, string ipAddress) : this(uri, objectType, port, ipAddress, string.Empty, string.Empty)
        {
        }

        public static string Local { get; } = "$$LOCAL$$";

        public ObjectUri Uri
        {
            get;
            set;
        }

        public string IPAddress
        {
            get;
        }

        public ObjectType Type
        {
            get;
        }

        public string Username
        {
            get;
        }

        public string Password
        {
            get;
        }

        public int Port
        {
            get;
        }

        public RoutingInfo ToRouteInfo()
        {
            var info = new RoutingInfo();
            // Null text fields become empty strings in the native structure. The prefix is rebuilt
            // from Uri.Address alone and stays null when Uri is null.
            info.IPOrNetBIOSName = IPAddress ?? string.Empty;
            info.Username = Username ?? string.Empty;
            info.Password = Password ?? string.Empty;
            info.Port = Port;
            info.Type = Type;
            info.UriPrefix = Uri != null ? ObjectUri.Create(Uri.Address) : null;
            return info;
        }
    }
}
