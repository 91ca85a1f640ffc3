/*
 * Holds the machinery the transfers share. It parses the server string, resolves and caches the
 * endpoint, owns the UDP socket, and keeps the state, retry, log and result fields that subclass
 * Service steps update. Execute runs Service in a loop until the state is Final or Error. Send and
 * Receive convert between packets and datagrams through PacketSerializer. Error ends a transfer in
 * failure, setting the state and ErrorMessage together.
 */
using Fenrevel.Networking.Tftp.Packets;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Fenrevel.Networking.Tftp
{
    abstract class Operation : IOperation
    {
        /// <summary>
        /// Initial sends the first packet; ReceiveData repeats until the subclass sets Final or
        /// calls Error.
        /// </summary>
        protected enum State : int
        {
            Initial,
            ReceiveData,
            Error,
            Final,
        }

        protected State _state;
        protected Socket _socket;
        protected IPEndPoint _endPoint;
        protected Packet _toSend;
        protected ushort _expectedBlock;
        protected int _retriesRemaining;
        protected string _fileName;
        IPEndPoint _serverEndPoint;
        List<string> _diagnosticsLog = new List<string>();
        public string ErrorMessage { get; protected set; } = string.Empty;

        protected Operation(string server, string fileName)
        {
            Server = server;
            Port = Tftp.Common.DefaultTftpPort;
            if (server.Contains(":"))
            {
                var splits = server.Split(':');
                if (splits.Length == 2)
                {
                    Server = splits[0];
                    if (int.TryParse(splits[1], out var port))
                    {
                        Port = port;
                    }
                }
            }
            _fileName = fileName;
        }

        /// <summary>
        /// Closes any socket still open when the object is collected, such as after a cancelled
        /// Execute.
        /// </summary>
        ~Operation() => CloseSocket();

        protected IPEndPoint ServerEndPoint
        {
            get
            {
                try
                {
                    // A successful lookup is cached; after a failure the field is null again, so
                    // the next access retries.
                    if (_serverEndPoint == null)
                    {
                        if (IPAddress.TryParse(Server, out var ipAddress))
                        {
                            _serverEndPoint = new IPEndPoint(ipAddress, Port);
                        }
                        else
                        {
                            var hostEntry = Dns.GetHostEntry(Server);
                            // Prefers an IPv4 address because the socket is created for IPv4;
                            // otherwise takes the first address returned.
                            var address = Array.Find(hostEntry.AddressList, candidate => candidate.AddressFamily == AddressFamily.InterNetwork)
                                ?? hostEntry.AddressList[0];
                            _serverEndPoint = new IPEndPoint(address, Port);
                        }
                    }
                }
                catch (Exception)
                {
                    // Any lookup failure yields null, which the Initial step reports as an invalid
                    // server address.
                    _serverEndPoint = null;
                }

                return _serverEndPoint;
            }
        }

        protected string Server { get; private set; }

        protected int Port { get; private set; }

        public bool Complete => (_state == State.Final) || (_state == State.Error);

        public bool Success => _state == State.Final;

        public int BytesTransferred { get; protected set; }

        public byte[] Content { get; protected set; }

        public int DiagnosticsRetriesUsed { get; protected set; }

        /// <summary>
        /// Returns a copy, so callers cannot change the log.
        /// </summary>
        public string[] DiagnosticsLog => _diagnosticsLog.ToArray();

        static bool IsCancelled(CancellationToken? token) => token?.IsCancellationRequested ?? false;

        protected void Send(Packet packet, EndPoint endPoint) => _socket.SendTo(PacketSerializer.Serialize(packet), endPoint);

        protected InboundPacket Receive(ref IPEndPoint endPoint)
        {
            InboundPacket packet = null;
            EndPoint fromEndPoint = endPoint;
            byte[] receiveData = new byte[Common.PacketMaxLength];
            try
            {
                // Blocks up to Common.Timeout; a timeout throws SocketException, caught below so
                // the caller gets null.
                var length = _socket.ReceiveFrom(receiveData, ref fromEndPoint);
                if (length > 0)
                {
                    byte[] validData = new byte[length];
                    Array.Copy(receiveData, validData, length);
                    packet = PacketSerializer.Deserialize(validData);
                    if (packet != null)
                    {
                        // Only a parsed reply updates the caller's endpoint, moving the transfer
                        // to whatever port the server answered from.
                        endPoint = fromEndPoint as IPEndPoint;
                    }
                }
            }
            catch (Exception)
            {
            }

            return packet;
        }

        protected void CreateSocket()
        {
            // Closing first means a second call never leaves an earlier socket open.
            CloseSocket();

            _socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp)
            {
                ReceiveTimeout = Common.Timeout,
            };
        }

        protected void CloseSocket()
        {
            if (_socket != null)
            {
                _socket.Close();
                _socket.Dispose();
                _socket = null;
            }
        }

        public abstract void Service();

        protected void Error(string message)
        {
            Log("Operation terminated, error: " + message);
            _state = State.Error;
            ErrorMessage = message;
        }

        protected void Log(string message) => _diagnosticsLog.Add(message);

        /// <summary>
        /// Runs Service in a loop until done; a cancelled transfer returns false and is not marked
        /// Complete, and keeps its socket for a later Execute.
        /// </summary>
        public bool Execute(CancellationToken? cancellationToken = null)
        {
            // Cancellation is checked only between steps, so a step in progress can still block
            // for a receive timeout or a DNS lookup.
            while (!Complete && !IsCancelled(cancellationToken))
            {
                Service();
            }

            if (Complete)
            {
                CloseSocket();
            }

            return Success;
        }
    }
}
