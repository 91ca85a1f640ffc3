/*
 * Internal holder of a connection's VersionInfo, which can be read and written.
 */
using Fenrevel.Network.Native;

namespace Fenrevel.RennoVex.ClientProtocol
{
    internal interface IConnectionState
    {
        VersionInfo VersionInfo { get; set; }
    }
}
