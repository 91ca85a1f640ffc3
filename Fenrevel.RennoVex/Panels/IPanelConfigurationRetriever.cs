/*
 * Loads panel configuration from a file or from the network. The network overload without feedback
 * returns a PanelConfiguration, and the overload with feedback returns a BuildingContainer, as the
 * file form does.
 */
using Fenrevel.Panel.Database;
using Fenrevel.Panels.Configuration;
using System.Threading.Tasks;

namespace Fenrevel.RennoVex.Panels
{
    public interface IPanelConfigurationRetriever
    {
        Task<BuildingContainer> FromFileAsync(string filePath);
        Task<PanelConfiguration> FromNetworkAsync(string userCode, string ip);
        Task<BuildingContainer> FromNetworkAsync(INetworkFeedback feedback, string userCode, string ip);
    }
}
