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
            // A culture without resources of its own falls back to its parents' resource set.
            try
            {
                foreach (DictionaryEntry entry in rm.GetResourceSet(CultureInfo.CurrentUICulture, true, true))
                {
                    yield return new AudioSetAudio(entry.Key.ToString(), StreamConversion.ToByteArray((Stream)entry.Value));
                }
            }
            finally
            {
                // Also reached when the caller stops enumerating early.
                rm.ReleaseAllResources();
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
