/*
 * Declares reading of a panel configuration file, either from an already open stream or from a
 * path on disk.
 */
using System.IO;
using Fenrevel.Panels.Configuration.PanelFlash;
using Fenrevel.Panels.Configuration.PanelFlash.Gen1;

namespace Fenrevel.Panels.Configuration
{
    public interface IPanelConfigurationFileReader
    {
        PanelConfigurationFile ReadFromStream(Stream stream);
        PanelConfigurationFile ReadFromFileSystemFile(string filePath);
    }
}
