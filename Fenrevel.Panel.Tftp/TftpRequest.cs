/*
 * Holds the source, destination and file name of one TFTP request, along with a callback that
 * receives the resulting bytes.
 */
using System;

namespace Fenrevel.Panel.Tftp
{
    public sealed class TftpRequest
    {
        readonly Action<TftpRequest, byte[]> _response;
        readonly Action<TftpRequest, int> _progress;
        public TftpRequest(Action<TftpRequest, byte[]> response,
            string source, string dest, string filename)
        {
            Source = source;
            Dest = dest;
            Filename = filename;
            _response = response;
        }

        public string Source { get; }
        public string Dest { get; }
        public string Filename { get; }

        /// <summary>
        /// Forwards to the callback given to the constructor; if that callback is null, the call
        /// does nothing.
        /// </summary>
        public void Response(TftpRequest request, byte[] data)
        {
            _response?.Invoke(request, data);
        }
    }
}
