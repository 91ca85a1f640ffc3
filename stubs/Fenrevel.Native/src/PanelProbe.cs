// Stand-in for the maker's native helper library (Fenrevel.Native): the PC Connect login probe.
// It opens a TCP connection to the panel's PC Connect port and asks to log in with a user code;
// the panel stand-in (stubs/PanelProbeAnswerer) answers it. The exchange is one line each way:
//   probe: "LOGIN <user code>"
//   panel: "FENREVEL <protocol> UNSUPERVISED"  the code is a PC Connect unsupervised multi user
//          "FENREVEL <protocol> SUPERVISED"    otherwise: the code is wrong, or it is the
//                                              supervised single user, whose connection is in use
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace Fenrevel.Native
{
    public enum ProbeMode
    {
        /// <summary>No connection could be made.</summary>
        Error,
        /// <summary>A Fenrevel panel answered with a protocol this probe does not speak.</summary>
        Version,
        /// <summary>Something answered on the port, but not a Fenrevel panel.</summary>
        Key,
        Supervised,
        Unsupervised
    }

    public static class PanelProbe
    {
        private const string Greeting = "FENREVEL";
        private const string Protocol = "1";

        /// <summary>
        /// Blocks for up to the timeout (milliseconds) to connect, and again to read the answer.
        /// </summary>
        public static ProbeMode Probe(string ipAddress, int port, string userCode, int timeout)
        {
            using (var client = new TcpClient())
            {
                try
                {
                    if (!client.ConnectAsync(ipAddress, port).Wait(timeout))
                        return ProbeMode.Error;
                }
                catch (AggregateException)
                {
                    return ProbeMode.Error;
                }

                var stream = client.GetStream();
                stream.ReadTimeout = timeout;
                string reply;
                try
                {
                    var login = Encoding.ASCII.GetBytes($"LOGIN {userCode}\n");
                    stream.Write(login, 0, login.Length);
                    reply = new StreamReader(stream, Encoding.ASCII).ReadLine();
                }
                catch (IOException)
                {
                    reply = null;
                }

                var words = reply?.Split(' ');
                if (words == null || words.Length != 3 || words[0] != Greeting)
                    return ProbeMode.Key;
                if (words[1] != Protocol)
                    return ProbeMode.Version;
                return words[2] == "UNSUPERVISED" ? ProbeMode.Unsupervised : ProbeMode.Supervised;
            }
        }
    }
}
