using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace Fenrevel.Core.Files
{
    public interface IFileSystemFile
    {
        string FullPath { get; }

        bool Exists { get; }

        /// <summary>
        /// Deletes the file; a missing file is not an error.
        /// </summary>
        void Delete();
    }

    public interface IExecutableFile : IFileSystemFile
    {
        /// <summary>
        /// Starts the program elevated with the given arguments. False when it could not be
        /// started, for example when the user declines the elevation prompt.
        /// </summary>
        bool RunAsAdmin(string arguments);
    }

    public interface IFileSystemDirectory
    {
        string FullPath { get; }
    }

    /// <summary>
    /// A path to a file, which may or may not exist yet.
    /// </summary>
    public interface IFilePath
    {
        string FullPath { get; }

        /// <summary>
        /// The file name with its extension.
        /// </summary>
        string Name { get; }

        string Directory { get; }

        /// <summary>
        /// The extension with its leading dot, for example ".xml".
        /// </summary>
        string Extension { get; }

        bool Exists { get; }

        IFileSystemFile AsFile();
    }

    public class FileSystemFile : IFileSystemFile
    {
        public FileSystemFile(string fullPath) => FullPath = fullPath;

        public string FullPath { get; }

        public bool Exists => File.Exists(FullPath);

        public void Delete() => File.Delete(FullPath);

        /// <summary>
        /// Writes the bytes to the file, replacing any file already there.
        /// </summary>
        public static FileSystemFile FromBytes(string fullPath, byte[] bytes)
        {
            File.WriteAllBytes(fullPath, bytes);
            return new FileSystemFile(fullPath);
        }
    }

    public sealed class ExecutableFile : FileSystemFile, IExecutableFile
    {
        public ExecutableFile(string fullPath) : base(fullPath)
        {
        }

        public bool RunAsAdmin(string arguments)
        {
            try
            {
                using (Process.Start(new ProcessStartInfo(FullPath, arguments) { Verb = "runas", UseShellExecute = true }))
                {
                    return true;
                }
            }
            catch (Win32Exception)
            {
                return false;
            }
        }
    }

    public sealed class FilePath : IFilePath
    {
        public FilePath(string path) => FullPath = Path.GetFullPath(path);

        public string FullPath { get; }

        public string Name => Path.GetFileName(FullPath);

        public string Directory => Path.GetDirectoryName(FullPath);

        public string Extension => Path.GetExtension(FullPath);

        public bool Exists => File.Exists(FullPath);

        public IFileSystemFile AsFile() => new FileSystemFile(FullPath);

        public static explicit operator FilePath(string path) => new FilePath(path);
    }

    /// <summary>
    /// The file extensions a file dialog offers, for example ".xml", under one description.
    /// Extensions compare without regard to case.
    /// </summary>
    public sealed class FileExtensions
    {
        private readonly string[] _extensions;

        public FileExtensions(string description, params string[] extensions)
        {
            _extensions = extensions;
            Filter = $"{description}|{string.Join(";", extensions.Select(e => "*" + e))}";
        }

        /// <summary>
        /// The filter text of a file dialog, for example "Configuration files|*.xml;*.cfg".
        /// </summary>
        public string Filter { get; }

        public bool Contains(string extension) => _extensions.Contains(extension, StringComparer.OrdinalIgnoreCase);
    }
}
