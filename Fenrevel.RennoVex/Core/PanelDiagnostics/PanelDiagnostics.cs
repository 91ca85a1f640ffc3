/*
 * Wraps three blocking panel calls in Task.Run: a probe with a fixed 15000 timeout, a status check
 * of the networked database, and a fetch of the networked database. The two database calls each
 * create and dispose their own DBFetcher, so the two share no fetcher.
 */
using Fenrevel.Native;
using FenrevelPanelDB;
using System.Threading.Tasks;

namespace Fenrevel.RennoVex.Core.PanelDiagnostics
{
    internal static class PanelDiagnostics
    {
        private const int PanelConnectionTimeout = 15000;

        /// <summary>
        /// PanelProbe.Probe takes the port before the user code, which is the reverse of this
        /// method's parameter order.
        /// </summary>
        public static Task<ProbeMode> CommunicateAsync(string ipAddress, string userCode, int portNumber) =>
            Task.Run(() => PanelProbe.Probe(ipAddress, portNumber, userCode, PanelConnectionTimeout));

        public static Task<DBMode> TftpStatusAsync(string ipAddress, string userCode) =>
            Task.Run(() =>
            {
                using (var fetcher = new DBFetcher())
                    return fetcher.GetNetworkedDBStatus(userCode, ipAddress);
            });

        public static Task<PanelData> TftpAsync(string ipAddress, string userCode) =>
            Task.Run(() =>
            {
                using (var fetcher = new DBFetcher())
                    return fetcher.GetNetworkedDB(userCode, ipAddress);
            });
    }
}
