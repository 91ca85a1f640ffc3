// Stand-in for the maker's native helper library (Fenrevel.Native): the IPC client of the link
// service (the Windows service the app polls). It talks to the service stand-in
// (stubs/LinkService) over a loopback TCP connection:
//   FENREVEL_LINK_SERVICE_HOST  the service's address, default 127.0.0.1
//   FENREVEL_LINK_SERVICE_PORT  the service's port, default 47811
// Each message either way is a 4-byte little-endian length followed by that many bytes of UTF-8
// text (the request or response XML). Messages are raised from Service() only, on the caller's
// thread. While no service answers, writes are dropped and nothing is received; every Write and
// Service call tries to connect again.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Fenrevel.Core.App;

namespace Fenrevel.Native
{
    public sealed class IpcComClient : IDisposable
    {
        public const string HostSetting = "FENREVEL_LINK_SERVICE_HOST";
        public const string PortSetting = "FENREVEL_LINK_SERVICE_PORT";
        public const int DefaultPort = 47811;

        // Qualified: this library has an IPEndPoint class of its own.
        private readonly System.Net.IPEndPoint _service;
        private readonly List<byte> _received = new List<byte>();
        private Socket _socket;

        /// <summary>
        /// The real client opens the IPC channel of the product's service; the stand-in has one
        /// service, at the address the settings name.
        /// </summary>
        public IpcComClient(ProductType type)
        {
            var host = Environment.GetEnvironmentVariable(HostSetting);
            var port = Environment.GetEnvironmentVariable(PortSetting);
            _service = new System.Net.IPEndPoint(IPAddress.Parse(string.IsNullOrEmpty(host) ? "127.0.0.1" : host), string.IsNullOrEmpty(port) ? DefaultPort : int.Parse(port));
        }

        public event EventHandler<MessageEventArgs> Message;

        /// <summary>
        /// Receives what the service has sent and raises <see cref="Message"/> once for each
        /// complete message, in order.
        /// </summary>
        public void Service()
        {
            if (!Connect())
                return;

            bool closed;
            try
            {
                while (_socket.Available > 0)
                {
                    var buffer = new byte[_socket.Available];
                    var count = _socket.Receive(buffer);
                    _received.AddRange(new ArraySegment<byte>(buffer, 0, count));
                }

                // Readable with nothing to read: the service closed the connection.
                closed = _socket.Poll(0, SelectMode.SelectRead) && _socket.Available == 0;
            }
            catch (SocketException)
            {
                closed = true;
            }

            while (_received.Count >= 4)
            {
                var length = BitConverter.ToInt32(_received.GetRange(0, 4).ToArray(), 0);
                if (_received.Count < 4 + length)
                    break;
                var text = Encoding.UTF8.GetString(_received.GetRange(4, length).ToArray());
                _received.RemoveRange(0, 4 + length);
                Message?.Invoke(this, new MessageEventArgs(text));
            }

            if (closed)
                Close();
        }

        public void Write(string message)
        {
            if (!Connect())
                return;

            var text = Encoding.UTF8.GetBytes(message);
            var frame = new byte[4 + text.Length];
            BitConverter.GetBytes(text.Length).CopyTo(frame, 0);
            text.CopyTo(frame, 4);
            try
            {
                _socket.Send(frame);
            }
            catch (SocketException)
            {
                Close();
            }
        }

        public void Dispose() => Close();

        private bool Connect()
        {
            if (_socket != null)
                return true;

            var socket = new Socket(_service.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
            try
            {
                socket.Connect(_service);
            }
            catch (SocketException)
            {
                socket.Close();
                return false;
            }

            _socket = socket;
            return true;
        }

        /// <summary>
        /// A message cut short by the closed connection is dropped with it.
        /// </summary>
        private void Close()
        {
            _socket?.Close();
            _socket = null;
            _received.Clear();
        }

        public sealed class MessageEventArgs : EventArgs
        {
            public MessageEventArgs(string message) => Message = message;

            /// <summary>
            /// The response XML as the service sent it.
            /// </summary>
            public string Message { get; }
        }
    }
}
