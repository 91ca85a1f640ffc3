using System;
using System.Threading.Tasks;
using Fenrevel.Panel.Database;
using Fenrevel.Panels.Configuration;


namespace Fenrevel.RennoVex.Panels
{
    public sealed class PanelConfigurationRetriever : IPanelConfigurationRetriever
    {
        /// <summary>
        /// The file read runs on a pool thread and the fetcher is disposed when that read finishes,
        /// even if it throws.
        /// </summary>
        public Task<BuildingContainer> FromFileAsync(string filePath)
        {
            return GetAsync(fetcher => fetcher.GetDBFromFileSystem(filePath));
        }

        public Task<PanelConfiguration> FromNetworkAsync(string userCode, string ip)
        {
            return DBFetcher.GetSingleDBFromNetworkAsync(userCode, ip);
        }

        /// <summary>
        /// This fetcher is never disposed here, unlike the one used for file reads.
        /// </summary>
        public Task<BuildingContainer> FromNetworkAsync(INetworkFeedback feedback, string userCode, string ip)
        {
            return new DBFetcher().GetDBFromNetwork(feedback, userCode, ip);
        }



        /// <summary>
        /// Wraps a synchronous fetch in a task so callers can await file reads the same way as
        /// network reads.
        /// </summary>
        private static Task<BuildingContainer> GetAsync(Func<DBFetcher, BuildingContainer> fetch)
        {
            return System.Threading.Tasks.Task.Run(() =>
            {
                using (var fetcher = new DBFetcher())
                {
                    return fetch(fetcher);
                }
            });
        }
    }
}
