/*
 * Lets another process hand its command-line arguments to this one over an IPC remoting channel.
 * The constructor registers a named server channel and publishes a forwarding object under the
 * "command-line" URI. That object's Send calls Receive, which raises CommandLineMessageReceived.
 * Dispose disconnects the published object and unregisters the channel.
 */
namespace Fenrevel.RennoVex.Core
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Remoting;
    using System.Runtime.Remoting.Channels;
    using System.Runtime.Remoting.Channels.Ipc;

    public sealed class AppInstanceMessageServer : IDisposable
    {
        public static readonly string CommandLineUri = "command-line";

        public AppInstanceMessageServer(string channelName)
        {
            // exclusiveAddressUse "false" lets other processes connect to this pipe.
            var dictionary = new Dictionary<string, string>
            {
                ["name"] = channelName,
                ["portName"] = channelName,
                ["exclusiveAddressUse"] = "false"
            };

            Channel = new IpcServerChannel(dictionary, null);
            // The true argument asks the channel to require security on its connections.
            ChannelServices.RegisterChannel(Channel, true);

            // The returned ObjRef is kept so Dispose can unmarshal it back to the served object
            // and disconnect it.
            Proxy = RemotingServices.Marshal(new AppInstanceCommandLineMessage(this), CommandLineUri);
        }

        public event EventHandler<string[]> CommandLineMessageReceived;

        private IChannel Channel { get; }

        private ObjRef Proxy { get; }

        public void Receive(string[] arguments)
        {
            // Handlers run on whichever thread delivered the remote call.
            CommandLineMessageReceived?.Invoke(this, arguments);
        }

        public void RemoveListeners()
        {
            // Clearing the event drops all subscribers at once, so messages still arrive but raise
            // nothing.
            CommandLineMessageReceived = null;
        }

        public void Dispose()
        {
            RemotingServices.Disconnect((MarshalByRefObject)RemotingServices.Unmarshal(Proxy));
            ChannelServices.UnregisterChannel(Channel);
        }
    }

    internal sealed class AppInstanceCommandLineMessage : MarshalByRefObject
    {
        public AppInstanceCommandLineMessage(AppInstanceMessageServer server)
        {
            Server = server;
        }

        private AppInstanceMessageServer Server { get; }

        public void Send(string[] arguments)
        {
            Server.Receive(arguments);
        }

        /// <summary>
        /// Returning null gives an infinite remoting lease, so the object stays reachable for the
        /// life of the server.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
