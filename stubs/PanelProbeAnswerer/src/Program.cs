// Stand-in for a Fenrevel panel's PC Connect port, as far as Fenrevel.Native's PanelProbe sees
// it. Usage: PanelProbeAnswerer <port> [<unsupervised user code>...]
// Listens on 127.0.0.1:<port>. To each "LOGIN <code>" line it answers "FENREVEL 1 UNSUPERVISED"
// when the code is one of those given, else "FENREVEL 1 SUPERVISED", then closes the connection.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace PanelProbeAnswerer
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            var codes = args.Skip(1).ToArray();
            var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
            listener.Start();
            Console.WriteLine($"Listening on {listener.LocalEndpoint}");
            while (true)
            {
                using (var client = listener.AcceptTcpClient())
                using (var stream = client.GetStream())
                {
                    try
                    {
                        var login = new StreamReader(stream, Encoding.ASCII).ReadLine()?.Split(' ');
                        var mode = login?.Length == 2 && login[0] == "LOGIN" && codes.Contains(login[1]) ? "UNSUPERVISED" : "SUPERVISED";
                        var reply = Encoding.ASCII.GetBytes($"FENREVEL 1 {mode}\n");
                        stream.Write(reply, 0, reply.Length);
                    }
                    // A prober that hangs up early gets no answer.
                    catch (IOException)
                    {
                    }
                }
            }
        }
    }
}
