// Stand-in for the IntelliView Link service (the Windows service that links the panels to the
// remote system), as far as the app's IPC client (Fenrevel.Native's IpcComClient) sees it.
// Usage: LinkService <config.xml> [--troubles <file>] [--hostname <name>]
//                    [--instance <number>]... [--address <ip>]...
// Listens on FENREVEL_LINK_SERVICE_HOST:FENREVEL_LINK_SERVICE_PORT (default 127.0.0.1:47811).
// Each message either way is a 4-byte little-endian length, then that many bytes of UTF-8 XML.
// Every request <request method="..."> gets one response <response method="...">, in order:
//   Status           <link alternateHostname="--hostname"/> (plus configurationTrouble when the
//                    configuration file cannot be read), then <panel address="..."/> for each
//                    panel of the configuration file, with connectionTrouble="message" when the
//                    troubles file names it. Both files are read again for every status.
//   Recipients       a <recipient instance="..."/> or <recipient address="..."/> for each one
//                    kept: those given by --instance and --address, less those cleared.
//   ClearRecipients  removes the recipients the request lists.
//   ConfigurationMap writes ConfigurationMap.xml beside the configuration file (each panel's
//                    address, name, ip and port) and answers method ConfigurationSaved with the
//                    map as text, or ConfigurationSaveFailed with the error; path= names the file.
// The troubles file has one line per panel in trouble: "<panel address> <message>".
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;

namespace LinkService
{
    internal static class Program
    {
        private static readonly object Lock = new object();
        private static readonly List<XElement> Recipients = new List<XElement>();
        private static string _configuration;
        private static string _troubles;
        private static string _hostname = string.Empty;

        private static void Main(string[] args)
        {
            _configuration = args[0];
            for (var i = 1; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--troubles":
                        _troubles = args[i + 1];
                        break;
                    case "--hostname":
                        _hostname = args[i + 1];
                        break;
                    case "--instance":
                    case "--address":
                        Recipients.Add(new XElement("recipient", new XAttribute(args[i].Substring(2), args[i + 1])));
                        break;
                }
            }

            var host = Environment.GetEnvironmentVariable("FENREVEL_LINK_SERVICE_HOST");
            var port = Environment.GetEnvironmentVariable("FENREVEL_LINK_SERVICE_PORT");
            var listener = new TcpListener(IPAddress.Parse(string.IsNullOrEmpty(host) ? "127.0.0.1" : host), string.IsNullOrEmpty(port) ? 47811 : int.Parse(port));
            listener.Start();
            Console.WriteLine($"Listening on {listener.LocalEndpoint}");
            while (true)
            {
                var client = listener.AcceptTcpClient();
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        /// <summary>
        /// Answers one client's requests until it hangs up.
        /// </summary>
        private static void Serve(TcpClient client)
        {
            using (client)
            using (var stream = client.GetStream())
            {
                var reader = new BinaryReader(stream);
                var writer = new BinaryWriter(stream);
                try
                {
                    while (true)
                    {
                        var request = Encoding.UTF8.GetString(reader.ReadBytes(reader.ReadInt32()));
                        XElement response;
                        lock (Lock)
                        {
                            response = Answer(request);
                        }

                        if (response != null)
                        {
                            var text = Encoding.UTF8.GetBytes(response.ToString());
                            writer.Write(text.Length);
                            writer.Write(text);
                            writer.Flush();
                        }
                    }
                }
                catch (EndOfStreamException)
                {
                }
                catch (IOException)
                {
                }
            }
        }

        /// <summary>
        /// Returns null, so nothing is sent back, for text that is not XML or an unknown method.
        /// </summary>
        private static XElement Answer(string text)
        {
            XElement request;
            try
            {
                request = XDocument.Parse(text).Root;
            }
            catch (XmlException)
            {
                return null;
            }

            var method = (string)request.Attribute("method");
            switch (method)
            {
                case "Status":
                    return Status();
                case "Recipients":
                    return new XElement("response", new XAttribute("method", method), Recipients.Select(r => new XElement(r)));
                case "ClearRecipients":
                    var cleared = request.Elements("recipient").ToList();
                    Recipients.RemoveAll(r => cleared.Any(c => XNode.DeepEquals(c, r)));
                    return new XElement("response", new XAttribute("method", method));
                case "ConfigurationMap":
                    return ConfigurationMap();
                default:
                    return null;
            }
        }

        private static XElement Status()
        {
            var link = new XElement("link", new XAttribute("alternateHostname", _hostname));
            var response = new XElement("response", new XAttribute("method", "Status"), link);
            XDocument configuration;
            try
            {
                configuration = XDocument.Load(_configuration);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is XmlException)
            {
                link.SetAttributeValue("configurationTrouble", e.Message);
                return response;
            }

            var troubles = new Dictionary<string, string>();
            if (_troubles != null && File.Exists(_troubles))
            {
                foreach (var line in File.ReadAllLines(_troubles).Select(l => l.Split(new[] { ' ' }, 2)).Where(l => l.Length == 2))
                    troubles[line[0]] = line[1];
            }

            foreach (var address in configuration.Descendants("panel").Select(p => (string)p.Attribute("address")))
            {
                var panel = new XElement("panel", new XAttribute("address", address));
                if (troubles.TryGetValue(address, out var message))
                    panel.SetAttributeValue("connectionTrouble", message);
                response.Add(panel);
            }

            return response;
        }

        /// <summary>
        /// The map leaves out the panels' user codes.
        /// </summary>
        private static XElement ConfigurationMap()
        {
            var path = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(_configuration)), "ConfigurationMap.xml");
            var response = new XElement("response", new XAttribute("path", path));
            try
            {
                var map = new XDocument(new XElement("configurationMap", XDocument.Load(_configuration).Descendants("panel")
                    .Select(p => new XElement("panel", p.Attribute("address"), p.Attribute("name"), p.Attribute("ip"), p.Attribute("port")))));
                map.Save(path);
                response.SetAttributeValue("method", "ConfigurationSaved");
                response.Add(map.ToString());
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is XmlException)
            {
                response.SetAttributeValue("method", "ConfigurationSaveFailed");
                response.Add(e.Message);
            }

            return response;
        }
    }
}
