/*
 * Enumerates the icons in the default icon resource set for the current UI culture, wrapping each
 * bitmap together with its resource name in an IconSetIcon.
 */
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace Fenrevel.RennoVex.Wpf
{
    public sealed class IconSet : IEnumerable<IIconSetIcon>
    {
        public IEnumerator<IIconSetIcon> GetEnumerator()
        {
            var rm = new ResourceManager("Fenrevel.RennoVex.Wpf.Resources.IconSets.Default.Resources", typeof(IconSet).Assembly);
            try
            {
                // The resource set is loaded if needed and may come from a parent culture when the
                // current one has none.
                foreach (DictionaryEntry entry in rm.GetResourceSet(CultureInfo.CurrentUICulture, true, true))
                {
                    // Every entry must be a Bitmap; any other value makes the cast throw partway
                    // through enumeration.
                    yield return new IconSetIcon(entry.Key.ToString(), (Bitmap)entry.Value);
                }
            }
            finally
            {
                // Resources are released also when the caller stops early; the yielded bitmaps'
                // lifetime is left to the consumer.
                rm.ReleaseAllResources();
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
