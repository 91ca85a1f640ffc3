using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace Fenrevel.RennoVex.PanelImports
{
    /// <summary>
    /// Finds the IP address of a panel on a panel network. A networked panel is known on the LAN
    /// by the name PENETWORK followed by its network number and its panel index, three digits
    /// each, the name the panel database fetch uses for a panel with no address.
    /// </summary>
    public static class PanelNetworkAddress
    {
        public static Task<string?> GetIPAddressFromNetworkAsync(this byte networkNumber, int panelIndex)
        {
            return ((int)networkNumber).GetIPAddressFromNetworkAsync(panelIndex);
        }

        /// <summary>
        /// The panel's IPv4 address, or null when the name does not resolve, so the address read
        /// from the panel's configuration stays in use.
        /// </summary>
        public static async Task<string?> GetIPAddressFromNetworkAsync(this int networkNumber, int panelIndex)
        {
            try
            {
                var addresses = await Dns.GetHostAddressesAsync($"PENETWORK{networkNumber:D3}{panelIndex:D3}");
                return addresses.FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork)?.ToString();
            }
            catch (SocketException)
            {
                return null;
            }
        }
    }
}
