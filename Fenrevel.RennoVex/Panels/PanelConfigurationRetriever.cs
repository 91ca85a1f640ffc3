/*
 * Loads panel configurations from a file or over the network through DBFetcher. File reads go
 * through GetAsync, which runs on a thread-pool task and creates, uses and disposes a fetcher
 * inside that task. The feedback-taking network overload awaits the fetcher's own async call
 * before disposing it. The single-configuration overload uses a static call that needs no fetcher
 * instance.
 */
using System;
using System.Threading.Tasks;
using Fenrevel.Panel.Database;
using Fenrevel.Panels.Configuration;


namespace Fenrevel.RennoVex.Panels
{
    public sealed class PanelConfigurationRetriever : IPanelConfigurationRetriever
    {
        public Task<BuildingContainer> FromFileAsync(string filePath)
        {
            return GetAsync(fetcher => fetcher.GetDBFromFileSystem(filePath));
        }

        public Task<PanelConfiguration> FromNetworkAsync(string userCode, string ip)
        {
            return DBFetcher.GetSingleDBFromNetworkAsync(userCode, ip);
        }

        /// <summary>
        /// The fetcher is disposed when the network fetch finishes, as the one used for file reads.
        /// </summary>
        public async Task<BuildingContainer> FromNetworkAsync(INetworkFeedback feedback, string userCode, string ip)
        {
            // The using block spans the await, so the fetcher is disposed only after the network
            // task completes or faults.
            using (var fetcher = new DBFetcher())
            {
                return await fetcher.GetDBFromNetwork(feedback, userCode, ip);
            }
        }



        private static Task<BuildingContainer> GetAsync(Func<DBFetcher, BuildingContainer> fetch)
        {
            // Task.Run moves the synchronous read off the caller's thread, and any exception it
            // throws surfaces on the returned task.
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
