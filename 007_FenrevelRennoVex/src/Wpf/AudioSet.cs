using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Resources;

namespace Fenrevel.RennoVex.Wpf
{
    /// <summary>
    /// Enumerates the bundled audio resources, loading a fresh resource set on each enumeration.
    /// </summary>
    public sealed class AudioSet : IEnumerable<IAudioSetAudio>
    {
        public IEnumerator<IAudioSetAudio> GetEnumerator()
        {
            var rm = new ResourceManager("Fenrevel.RennoVex.Wpf.Resources.AudioSets.Default.Resources", typeof(AudioSet).Assembly);
            // Passing false for tryParents loads only the resource set for the current UI culture.
            foreach (DictionaryEntry entry in rm.GetResourceSet(CultureInfo.CurrentUICulture, true, false))
            {
                var key = entry.Key.ToString();
                yield return new AudioSetAudio(key, StreamConversion.ToByteArray((Stream)entry.Value));
            }
            // Reached only when the enumeration runs to its end; breaking out early skips the
            // release.
            rm.ReleaseAllResources();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
