/*
 * Lists, as strings, the IPv4 unicast addresses of Ethernet, Wi-Fi and PPP adapters that are
 * marked DNS-eligible.
 */
namespace Fenrevel.RennoVex.Core
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Net.NetworkInformation;
    using System.Net.Sockets;

    public static class NetworkInterfaces
    {
        public static IReadOnlyCollection<string> GetInterfaces()
        {
            // Adapters are not filtered by operational status, and IPv6 addresses are dropped;
            // each call builds a fresh list.
            return NetworkInterface.GetAllNetworkInterfaces()
                                   .Where(iface => iface.NetworkInterfaceType.In(NetworkInterfaceType.Ethernet,
                                                                                 NetworkInterfaceType.Wireless80211,
                                                                                 NetworkInterfaceType.Ppp))
                                   .SelectMany(iface => iface.GetIPProperties().UnicastAddresses)
                                   .Where(ip => ip.IsDnsEligible && (ip.Address.AddressFamily == AddressFamily.InterNetwork))
                                   .Select(ip => ip.Address.ToString())
                                   .ToList();
        }
    }
}
