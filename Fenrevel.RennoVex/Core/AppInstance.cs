/*
 * Enforces one running copy per user and app name with a named mutex. Take must run first, because
 * it sets the IPC channel name. When another copy holds the mutex, Take forwards the command-line
 * arguments to that copy and returns false. The owning copy calls AcceptMessages to receive
 * forwarded arguments and Release to give up the mutex and the server.
 */
namespace Fenrevel.RennoVex.Core
{
    using System;
    using System.Linq;
    using System.Threading;

    public static class AppInstance
    {
        private static Mutex InstanceMutex { get; set; }

        private static string ChannelName { get; set; }

        private static AppInstanceMessageServer MessageServer { get; set; }

        public static bool Take(string appName, params string[] instanceArguments)
        {
            // "-noopen" returns false before any mutex or channel is touched.
            if (instanceArguments != null && instanceArguments.Contains("-noopen"))
                return false;

            ChannelName = GetUserAppName(appName) + "-IPC";

            InstanceMutex = GetMutex(appName);

            if (InstanceMutex == null)
            {
                if ((instanceArguments?.Length ?? 0) > 0)
                {
                    using (var client = new AppInstanceMessageClient(ChannelName))
                    {
                        client.SendCommandLine(instanceArguments);
                    }
                }
            }

            return InstanceMutex != null;
        }

        public static Mutex GetMutex(string appName)
        {
            var mutex = new Mutex(true, GetUserAppName(appName), out var isNewMutex);

            // When the mutex already existed, WaitOne(0) tries to take it without waiting; a
            // failure means another process holds it.
            if ((isNewMutex == false) && (mutex.WaitOne(0) == false))
            {
                mutex.Dispose();
                return null;
            }

            return mutex;
        }

        public static void AcceptMessages(Action<string[]> onMessage)
        {
            MessageServer = MessageServer ?? new AppInstanceMessageServer(ChannelName);

            // Clearing earlier listeners means only the latest onMessage callback receives
            // arguments.
            MessageServer.RemoveListeners();

            MessageServer.CommandLineMessageReceived += (sender, arguments) =>
            {
                onMessage?.Invoke(arguments);
            };
        }

        public static void Release()
        {
            InstanceMutex?.Dispose();
            // Clearing the fields lets Take and AcceptMessages run again later.
            InstanceMutex = null;

            MessageServer?.Dispose();
            MessageServer = null;
        }

        private static string GetUserAppName(string appName)
        {
            return Environment.UserName + " " + appName;
        }
    }
}
