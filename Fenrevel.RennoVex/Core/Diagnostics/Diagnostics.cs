/*
 * Pings an address Retries times on a pool thread; Ping counts the step as a success only when the
 * returned number equals Retries.
 */
using Fenrevel.Native;
using System.Threading.Tasks;

namespace Fenrevel.RennoVex.Core.Diagnostics
{
    internal static class Diagnostics
    {
        public const int Retries = 4;
        private const int PingTimeout = 1000;

        public static Task<int> PingAsync(string ipAddress) =>
            Task.Run(() => IPEndPoint.Ping(ipAddress, Retries, PingTimeout));
    }
}
