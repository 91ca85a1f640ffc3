/*
 * Describes a file-system directory of data updates that exposes an update flag, a settings file,
 * views of itself as other data directories, and callback-based read and write access.
 */
using System;
using Fenrevel.Core.Files;

namespace Fenrevel.RennoVex.Files
{
    public interface IUpdatesDirectory : IFileSystemDirectory
    {
        bool HasUpdates { get; }

        DataUpdateSettingsFile Settings { get; }

        IRennoVexDataDirectory AsRennoVexData();

        IGlobalDataDirectory AsGlobalData();

        IClientDataDirectory AsClientData();

        bool Write(Action onWrite);

        bool Write(Action onWrite, int wait);

        void Read(Action onRead);
    }
}
