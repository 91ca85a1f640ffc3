/*
 * Holds one icon bitmap with a default PNG file name, and writes it to a path, replacing an
 * existing file only when overwrite is set.
 */
using System.Drawing;
using Fenrevel.Core.Files;

namespace Fenrevel.RennoVex.Wpf
{
    internal sealed class IconSetIcon : IIconSetIcon
    {
        private readonly Bitmap _bitmap;

        public IconSetIcon(string resourceName, Bitmap bitmap)
        {
            _bitmap = bitmap;
            // For example, Alarm_Bell becomes alarm-bell.png.
            DefaultFileName = resourceName.Replace("_", "-").ToLowerInvariant() + ".png";
        }

        public string DefaultFileName { get; }

        public bool Save(IFilePath filePath, bool overwrite)
        {
            if (!filePath.Exists || overwrite)
            {
                filePath.AsFile().Delete();
                _bitmap.Save(filePath.FullPath);

                return true;
            }
            return false;
        }
    }
}
