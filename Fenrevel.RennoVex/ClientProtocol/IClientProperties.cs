/*
 * Read-only client settings: the name, the server client uri and IP address, the database
 * revision, and a licensed device count for each RennoVexFeatures value.
 */
using Fenrevel.Licensing;
using System.Collections.Generic;

namespace Fenrevel.RennoVex.ClientProtocol
{
    public interface IClientProperties
    {
        string Name { get; }
        ObjectUri ServerClientUri { get; }
        string ServerClientIPAddress { get; }
        string DatabaseRevision { get; }
        Dictionary<RennoVexFeatures, int> LicensedDeviceCounts { get; }
    }
}
