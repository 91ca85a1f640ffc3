/*
 * Copies a stream from its current position to the end into a new byte array, returning null for a
 * null stream; the stream itself is not disposed.
 */
using System.IO;

namespace Fenrevel.RennoVex.Wpf
{
    public static class StreamConversion
    {
        public static byte[] ToByteArray(Stream stream)
        {
            if (stream != null)
            {
                using (var ms = new MemoryStream())
                {
                    stream.CopyTo(ms);
                    return ms.ToArray();
                }
            }
            else
            {
                return null;
            }
        }
    }
}
