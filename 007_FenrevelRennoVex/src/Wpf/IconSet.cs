using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace Fenrevel.RennoVex.Wpf
{
    /// <summary>
    /// Enumerates the bundled icons; each resource value must be a Bitmap or the cast throws.
    /// </summary>
    public sealed class IconSet : IEnumerable<IIconSetIcon>
    {
        public IEnumerator<IIconSetIcon> GetEnumerator()
        {
            var rm = new ResourceManager("Fenrevel.RennoVex.Wpf.Resources.IconSets.Default.Resources", typeof(IconSet).Assembly);
            foreach (DictionaryEntry entry in rm.GetResourceSet(CultureInfo.CurrentUICulture, true, false))
            {
                yield return new IconSetIcon(entry.Key.ToString(), (Bitmap)entry.Value);
            }
            // Resources are released only after a full enumeration, which also leaves the yielded
            // bitmaps' lifetime to the consumer.
            rm.ReleaseAllResources();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
