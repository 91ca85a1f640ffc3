/*
 * Downloads a file over TFTP, one step per Service call. The first step resolves the server, opens
 * a socket and sends a read request. Each later step waits for one datagram, stores and
 * acknowledges an in-order data block, and finishes when a block shorter than 512 bytes arrives.
 * On a timeout, the last packet sent is sent again until the retries run out.
 */
using Fenrevel.Networking.Tftp.Packets;
using System.Collections.Generic;

namespace Fenrevel.Networking.Tftp
{
    sealed class GetOperation : Operation
    {
        /// <summary>
        /// Received bytes in block order; copied into Content only once the last block arrives.
        /// </summary>
        List<byte> _content;

        public GetOperation(string server, string fileName) : base(server, fileName)
        {
            
        }

        public override void Service()
        {
            switch (_state)
            {
                case State.Initial:
                    if (ServerEndPoint != null)
                    {
                        _endPoint = ServerEndPoint;
                        _toSend = new ReadRequestPacket(_fileName, Tftp.Common.Mode);
                        _expectedBlock = 1;
                        _retriesRemaining = Tftp.Common.Retries;
                        _content = new List<byte>();

                        CreateSocket();

                        Send(_toSend, _endPoint);

                        _state = State.ReceiveData;
                    }
                    else
                    {
                        Error("Invalid Server Address");
                    }
                    break;

                case State.ReceiveData:
                    // Receive returns null on timeout, and on a parsed reply switches _endPoint to
                    // the sender, so acks go to the port the data came from.
                    var response = Receive(ref _endPoint);
                    if (response == null)
                    {
                        if (_retriesRemaining > 0)
                        {
                            _retriesRemaining--;
                            DiagnosticsRetriesUsed++;
                            Log($"Did not receive data block {_expectedBlock} within {Common.Timeout}mS");
                            // Resends _toSend, which is the read request until the first block
                            // arrives and afterwards the latest acknowledgement.
                            Send(_toSend, _endPoint);
                        }
                        else
                        {
                            Error($"Did not receive ack block {_expectedBlock}");
                        }
                    }
                    else
                    {
                        if (response.Opcode == Opcode.Data)
                        {
                            // A block with any other number, such as a repeat of one already
                            // acked, is dropped without a reply or a retry reset.
                            if (response.Data.BlockNumber == _expectedBlock)
                            {
                                BytesTransferred += response.Data.Length;
                                _content.AddRange(response.Data.Data);
                                _retriesRemaining = Common.Retries;
                                // Acks the current block, then advances: after block 1 the ack
                                // carries 1 and _expectedBlock becomes 2.
                                _toSend = new AckPacket(_expectedBlock++);
                                Send(_toSend, _endPoint);

                                // A block under 512 bytes, an empty one included, ends the
                                // transfer; its ack was already sent above.
                                if (response.Data.IsLastPacket)
                                {
                                    Content = _content.ToArray();
                                    _state = State.Final;
                                }
                            }
                        }
                        else if (response.Opcode == Opcode.Error)
                        {
                            Error(response.Error.Message);
                        }
                        else
                        {
                            Error("Unknown message received");
                        }
                    }
                    break;
            }
        }
    }
}
