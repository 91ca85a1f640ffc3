using System.Collections.Generic;
using Fenrevel.Core.Files;

namespace Fenrevel.RennoVex.Wpf
{
    /// <summary>
    /// Lets the user pick files with one of the given extensions.
    /// </summary>
    public interface IFileDialog
    {
        FileExtensions Extensions { get; }

        /// <summary>
        /// One file, or null when the user cancels.
        /// </summary>
        IFilePath SelectFile(string defaultFileName);

        /// <summary>
        /// The chosen files; empty when the user cancels.
        /// </summary>
        IEnumerable<IFilePath> SelectFiles();
    }
}
