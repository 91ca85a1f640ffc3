using Fenrevel.Core.Files;

namespace Fenrevel.RennoVex.Files
{
    /// <summary>
    /// The data folders an update folder can be viewed as.
    /// </summary>
    public interface IRennoVexDataDirectory : IFileSystemDirectory
    {
    }

    public interface IGlobalDataDirectory : IFileSystemDirectory
    {
    }

    public interface IClientDataDirectory : IFileSystemDirectory
    {
    }

    /// <summary>
    /// The settings file of a data update.
    /// </summary>
    public sealed class DataUpdateSettingsFile
    {
    }
}
