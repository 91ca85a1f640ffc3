/*
 * Declares writing a panel configuration file to an already open stream or to a path on disk.
 */
using System.IO;

namespace Fenrevel.Panels.Configuration
{
    public interface IPanelConfigurationFileWriter
    {
        void WriteToStream(Stream stream, PanelConfigurationFile panelConfigurationFile);
        void WriteToFileSystemFile(string filePath, PanelConfigurationFile panelConfigurationFile);
    }
}
