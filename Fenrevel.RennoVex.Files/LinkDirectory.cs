using System;
using System.IO;
using Fenrevel.Core.Files;

namespace Fenrevel.RennoVex.Files
{
    /// <summary>
    /// The folder of the link, holding its configuration file.
    /// </summary>
    public interface ILinkDirectory : IFileSystemDirectory
    {
        IFileSystemFile ConfigXml { get; }
    }

    /// <summary>
    /// The link's folder under the machine's application data, shared by the app and the link
    /// service; created when it is missing.
    /// </summary>
    public sealed class LinkDirectory : ILinkDirectory
    {
        public LinkDirectory()
            : this(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Fenrevel", "IntelliView Link"))
        {
        }

        public LinkDirectory(string fullPath)
        {
            FullPath = fullPath;
            Directory.CreateDirectory(FullPath);
        }

        public string FullPath { get; }

        public IFileSystemFile ConfigXml => new FileSystemFile(Path.Combine(FullPath, "config.xml"));
    }
}
