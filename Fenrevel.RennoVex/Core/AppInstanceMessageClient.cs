/*
 * Sends command-line arguments to the running instance over .NET Remoting IPC. Construction
 * registers a client channel, SendCommandLine connects to the server's command-line object at the
 * channel URI, and Dispose unregisters the channel, so instances belong in a using block.
 */
namespace Fenrevel.RennoVex.Core
{
    using System;
    using System.Runtime.Remoting;
    using System.Runtime.Remoting.Channels;
    using System.Runtime.Remoting.Channels.Ipc;

    public sealed class AppInstanceMessageClient : IDisposable
    {
        public AppInstanceMessageClient(string channelName)
        {
            ChannelName = channelName;

            Channel = new IpcClientChannel();
            ChannelServices.RegisterChannel(Channel, true);
        }

        private IChannel Channel { get; }

        public string ChannelName { get; }

        public void SendCommandLine(string[] arguments)
        {
            var uri = "ipc://" + ChannelName + "/" + AppInstanceMessageServer.CommandLineUri;

            // If the returned proxy cannot be cast, nothing is sent and no error is raised.
            var commandLineMessage = RemotingServices.Connect(typeof(AppInstanceCommandLineMessage), uri) as AppInstanceCommandLineMessage;

            commandLineMessage?.Send(arguments);
        }

        public void Dispose()
        {
            ChannelServices.UnregisterChannel(Channel);
        }
    }
}
