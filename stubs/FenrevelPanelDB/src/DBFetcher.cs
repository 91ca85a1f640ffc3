// Stand-in for the maker's native panel-database library (FenrevelPanelDB), as the panel
// diagnostics use it. The database is the panel's "<code>_<code>.Fenrevel_cfg" file on its TFTP
// server (UDP port 69), read with the project's configuration reader. The download is 003's
// Fenrevel.Panel.Database.DBFetcher; the status check runs the project's TFTP get itself,
// because only the get's own error tells a panel that never answered from one that refused the
// user code.
using System;
using System.IO;
using System.Linq;
using Fenrevel.Networking.Tftp;
using Fenrevel.Panels.Configuration;

namespace FenrevelPanelDB
{
    public enum DBMode
    {
        /// <summary>The database was read.</summary>
        OK,
        /// <summary>The panel did not answer.</summary>
        Timeout,
        /// <summary>The panel refused the request: it has no database for that user code.</summary>
        Auth,
        /// <summary>The database came, but could not be read.</summary>
        Version
    }

    public sealed class DBFetcher : IDisposable
    {
        public DBMode GetNetworkedDBStatus(string userCode, string ipAddress)
        {
            var get = Client.CreateGet($"{ipAddress}:69", $"{userCode}_{userCode}.Fenrevel_cfg");
            if (!get.Execute())
            {
                // The get reports its own "Did not receive ..." when the panel stayed silent;
                // any other failure is the panel's answer.
                return get.ErrorMessage.StartsWith("Did not receive", StringComparison.Ordinal) ? DBMode.Timeout : DBMode.Auth;
            }

            try
            {
                using (var stream = new MemoryStream(get.Content))
                    return new PanelConfigurationFileReader().ReadFromStream(stream).Any() ? DBMode.OK : DBMode.Version;
            }
            catch (Exception)
            {
                return DBMode.Version;
            }
        }

        public PanelData GetNetworkedDB(string userCode, string ipAddress) =>
            new PanelData(Fenrevel.Panel.Database.DBFetcher.GetSingleDBFromNetwork(userCode, ipAddress));

        public void Dispose()
        {
        }
    }
}
