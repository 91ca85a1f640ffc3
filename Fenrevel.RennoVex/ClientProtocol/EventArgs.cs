/*
 * Event payloads raised by the comms host: a signal with a flag that tells a deletion from an
 * update, and a URI with its connected state when a connection is lost or made.
 */
using System;
using Fenrevel.Network.Native;

namespace Fenrevel.RennoVex.ClientProtocol
{
    public sealed class SignalEventArgs : EventArgs
    {
        public SignalEventArgs(Signal signal, bool isDeleted)
        {
            Signal = signal;
            IsDeleted = isDeleted;
        }

        public Signal Signal
        {
            get;
        }

        public bool IsDeleted
        {
            get;
        }
    }

    internal sealed class ConnectionEventArgs : EventArgs
    {
        public ConnectionEventArgs(ObjectUri uri, bool isConnected)
        {
            Uri = uri;
            IsConnected = isConnected;
        }

        public ObjectUri Uri
        {
            get;
        }

        public bool IsConnected
        {
            get;
        }
    }
}
