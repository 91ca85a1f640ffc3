/*
 * Fetches a named file over TFTP from the client's host and port, in two styles. Receive awaits
 * ReceiveWaiter, which writes the fetched bytes into the caller's stream. Start runs the get on a
 * background thread instead: the caller polls Service until it is true, then calls Success to take
 * the bytes. That polling style shares done, content and latestRequest under one lock.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;

namespace Fenrevel.Panel.Tftp
{
    public class TftpClient
    {
        byte[] content;
        bool done;
        int latestRequest;
        readonly object _lock = new object();
        readonly string _ipOrHostAddress;
        public TftpClient(string ipOrHostAddress, int port)
        {
            _ipOrHostAddress = ipOrHostAddress;
            Port = port;
        }

        public int Port { get; set; }

        public async Task<bool> Receive(string requestName, Stream stream)
        {
            // The get blocks, so it runs inside a task that is started here and awaited by the
            // caller.
            using (var t = new Task<bool>(() => ReceiveWaiter(requestName, stream)))
            {
                t.Start();
                await Task.WhenAll(t);
                return t.Result;
            }
        }

        public bool ReceiveWaiter(string requestName, Stream stream)
        {
            var result = false;
            // Host and port are joined as "host:port" with invariant culture, so the port is
            // written as plain digits.
            var op = Networking.Tftp.Client.CreateGet(string.Format(CultureInfo.InvariantCulture, "{0}:{1}", _ipOrHostAddress, Port), requestName);

            if (op.Execute())
            {
                var bw = new BinaryWriter(stream);
                bw.Write(op.Content);
                // Rewinds so the caller can read the fetched bytes from the start; if the get
                // fails, the stream is not touched.
                stream.Position = 0;
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Clears the previous outcome before the thread starts, so Service reports false until
        /// this fetch ends; an earlier fetch still running no longer sets the outcome.
        /// </summary>
        public void Start(string requestName)
        {
            int current;
            lock (_lock)
            {
                done = false;
                content = null;
                current = ++latestRequest;
            }
            new System.Threading.Thread(() =>
            {
                var op = Networking.Tftp.Client.CreateGet(string.Format(CultureInfo.InvariantCulture, "{0}:{1}", _ipOrHostAddress, Port), requestName);
                var success = op.Execute();

                lock (_lock)
                {
                    if (current == latestRequest)
                    {
                        if (success)
                        {
                            content = op.Content;
                        }
                        // Set whether or not the get succeeded; a failed fetch leaves content null.
                        done = true;
                    }
                }
            }).Start();
        }

        public bool Service()
        {
            lock (_lock)
            {
                return done;
            }
        }

        /// <summary>
        /// Hands over the fetched bytes once and clears content, so a second call, or a call after
        /// a failed fetch, returns null.
        /// </summary>
        public byte[] Success()
        {
            lock (_lock)
            {
                var ret = content;
                content = null;
                return ret;
            }
        }
    }
}
