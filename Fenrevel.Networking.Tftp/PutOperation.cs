/*
 * Uploads a byte array over TFTP, one step per Service call. The transfer is split up front into a
 * queue: the write request followed by numbered data blocks. The first step sends the request, and
 * each later step waits for the ack matching the packet in flight, then sends the next queued one.
 * The state becomes Final once the last packet is acknowledged, and timeouts resend the packet in
 * flight until the retries run out.
 */
using Fenrevel.Networking.Tftp.Packets;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace Fenrevel.Networking.Tftp
{
    sealed class PutOperation : Operation
    {
        /// <summary>
        /// Pause in milliseconds before each packet after the write request; 0 means none.
        /// </summary>
        int _interpacketDelay;
        Queue<Packet> _packets;

        public PutOperation(string server, string fileName, byte[] data, int interpacketDelay) : base(server, fileName)
        {
            _interpacketDelay = interpacketDelay;
            Content = data;
        }

        void CreatePacketQueue()
        {
            _packets = new Queue<Packet>();
            _packets.Enqueue(new WriteRequestPacket(_fileName, Common.Mode));

            ushort blockNumber = 1;
            // Cuts Content into 512-byte blocks numbered from 1: 1000 bytes give block 1 of 512
            // and block 2 of 488, which is short and so ends the transfer.
            for (var i = 0; i < Content.Length; i += Tftp.Common.DataPacketMaxLength)
            {
                byte[] data = new byte[Math.Min(Content.Length - i, Tftp.Common.DataPacketMaxLength)];
                Array.Copy(Content, i, data, 0, data.Length);
                _packets.Enqueue(new DataPacket(blockNumber, data));
                blockNumber++;
            }

            // 1024 bytes give full blocks 1 and 2 plus an empty block 3; empty Content gives just
            // an empty block 1.
            if (Content.Length % Common.DataPacketMaxLength == 0)
            {
                // Need to add a zero length packet at the end to indicate final packet
                _packets.Enqueue(new DataPacket(blockNumber, new byte[0]));
            }
        }

        static void USleep(long usec)
        {
            var sw = new Stopwatch();
            sw.Start();
            // Converts elapsed Stopwatch ticks to microseconds and spins until usec have passed,
            // keeping the CPU busy rather than sleeping.
            while (((1000 * 1000 * sw.ElapsedTicks) / Stopwatch.Frequency) < usec)
            {
                Thread.SpinWait(100);
            }
        }

        public override void Service()
        {
            switch (_state)
            {
                case State.Initial:
                    if (ServerEndPoint != null)
                    {
                        _endPoint = ServerEndPoint;
                        CreatePacketQueue();
                        _toSend = _packets.Dequeue();
                        // The server acknowledges a write request with block 0.
                        _expectedBlock = 0;
                        _retriesRemaining = Tftp.Common.Retries;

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
                    var response = Receive(ref _endPoint);
                    if (response == null)
                    {
                        if (_retriesRemaining > 0)
                        {
                            _retriesRemaining--;
                            DiagnosticsRetriesUsed++;
                            Log($"Did not receive ack for data block {_expectedBlock} within {Common.Timeout}mS");
                            // Resends the packet in flight: the write request before the first
                            // ack, afterwards the latest data block.
                            Send(_toSend, _endPoint);
                        }
                        else
                        {
                            Error($"Did not receive ack block {_expectedBlock}");
                        }
                    }
                    else
                    {
                        if (response.Opcode == Opcode.Acknowledgement)
                        {
                            // Acks for any other block, such as a repeat of an earlier one, are
                            // ignored without a resend or a retry reset.
                            if (response.Ack.BlockNumber == _expectedBlock)
                            {
                                if (_toSend is DataPacket dataPacket)
                                {
                                    // Bytes count only once acknowledged; the write request adds
                                    // none.
                                    BytesTransferred += dataPacket.Length;
                                }

                                if (_packets.Count > 0)
                                {
                                    _retriesRemaining = Common.Retries;
                                    _toSend = _packets.Dequeue();
                                    if (_toSend is DataPacket packet)
                                    {
                                        _expectedBlock = packet.BlockNumber;
                                    }
                                    if (_interpacketDelay != 0)
                                    {
                                        // Milliseconds to microseconds: a delay of 2 waits 2000
                                        // microseconds.
                                        USleep(_interpacketDelay * 1000);
                                    }
                                    Send(_toSend, _endPoint);
                                }
                                else
                                {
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
