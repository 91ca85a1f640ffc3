/*
 * Adds System.Net extension helpers: a local-address check that turns any exception into false,
 * and a formatter that builds a sip: URI from an address and port.
 */
using Fenrevel.Native;
using Fenrevel.Network;


namespace System.Net
{
    public static class IPAddressExtensions
    {
        public static bool IsLocal(this IPAddress source)
        {
            try
            {
                return Fenrevel.Native.IPEndPoint.IsLocalAddress(source.ToString());
            }
            catch { return false; }
        }

        public static string ToSipIPAddress(this string ipAddress, int port)
        {
            return $"sip:{ipAddress}:{port}";
        }
    }
}
