using Fenrevel.Core.Files;

namespace Fenrevel.RennoVex.Wpf
{
    public interface IIconSetIcon
    {
        string DefaultFileName { get; }

        /// <summary>
        /// Writes the icon to the file; false when the file exists and overwrite is not set.
        /// </summary>
        bool Save(IFilePath filePath, bool overwrite);
    }
}
