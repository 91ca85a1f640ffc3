/*
 * Starts the link service program on loopback with a written config file and troubles file, then
 * talks to it through IpcComClient. Status replies are parsed and merged into an ErrorCache, which
 * sets each device's errors and reports through messaging whether any errors remain for the tray.
 * The troubles file is rewritten between requests, and each status reflects its current content.
 * Recipients come from the instance number and address given on the command line, and the app's
 * ClearRecipients call removes one of them.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Fenrevel.Core.App;
using Fenrevel.Link.Core;
using Fenrevel.Link.Core.IpcClientComms;
using Fenrevel.Link.Core.Xml;
using Fenrevel.Native;
using Fenrevel.RennoVex.Files;
using Fenrevel.RennoVex.IntelliViewLink.ViewModels;
using Fenrevel.RennoVex.IntelliViewLink.Xml;
using Xunit;

namespace Fenrevel.Tests.Link
{
    /// <summary>
    /// The link service stand-in (stubs/LinkService) on loopback, answering the app's requests.
    /// </summary>
    public sealed class LinkServiceTests : IDisposable
    {
        readonly LinkDirectory _directory = new LinkDirectory(Path.Combine(Path.GetTempPath(), "link-" + Guid.NewGuid().ToString("N")));
        readonly string _troubles;
        readonly StandInProgram _service;

        public LinkServiceTests()
        {
            // The port is set before the service starts, so the launched process inherits it, and
            // before any client is created.
            Environment.SetEnvironmentVariable(IpcComClient.PortSetting, "47901");
            _troubles = Path.Combine(_directory.FullPath, "troubles.txt");
            // Each trouble line is a serial followed by its message. Here it is reported as an
            // error on panel SN12.
            File.WriteAllText(_troubles, "SN12 Panel not responding");
            // The service is given this file's path when it starts, and the device cache below is
            // built from the same file.
            new LinkSettings(new ConfigXml(_directory.ConfigXml)).Write(
                new Fenrevel.RennoVex.IntelliViewLink.Xml.Link("Lobby link", "monitor@example.com", "pa55word"),
                new[] { new Fenrevel.Link.Core.Xml.Panel("Panel 1", "SN1", "127.0.0.2", "1234", "32001"), new Fenrevel.Link.Core.Xml.Panel("Panel 2", "SN12", "127.0.0.3", "1234", "32001") });
            // The instance number and address become the two recipients, and the hostname comes
            // back in status replies.
            _service = new StandInProgram("LinkService.exe", $"\"{_directory.ConfigXml.FullPath}\" --troubles \"{_troubles}\" --hostname link.example --instance 7 --address 10.1.1.5");
        }

        public void Dispose()
        {
            _service.Dispose();
            Directory.Delete(_directory.FullPath, true);
        }

        /// <summary>
        /// Sends one request and polls for up to five seconds, 500 tries of 10 ms, calling Service
        /// each time so the client can deliver the reply. The handler is removed afterwards so
        /// later requests do not set this reply. If no reply arrives, XDocument.Parse receives null
        /// and throws, failing the test.
        /// </summary>
        static XDocument Request(IpcComClient client, string request)
        {
            string reply = null;
            EventHandler<IpcComClient.MessageEventArgs> received = (s, e) => reply = e.Message;
            client.Message += received;
            client.Write(request);
            for (int i = 0; i < 500 && reply == null; i++)
            {
                System.Threading.Thread.Sleep(10);
                client.Service();
            }
            client.Message -= received;
            return XDocument.Parse(reply);
        }

        [Fact]
        public void StatusSetsTheDevicesErrorsTheHostnameAndTheTrayErrorUntilTheTroubleClears()
        {
            var messaging = new AppMessaging() as IAppMessaging;
            var devices = new DeviceViewModelCache(new DeviceViewModelFactory(new DeviceViewModelCreator())
                .Add(new LinkViewModelCreator(new DeviceCommands(), new AppCommands()), DeviceType.Link)
                .Add(new PanelViewModelCreator(), DeviceType.Panel));
            devices.Update(new LinkSettings(new ConfigXml(_directory.ConfigXml)).Devices);
            // Errors are matched to devices through the cache's Get, by serial for panels and by
            // id "1" for the link.
            var errors = new ErrorCache(messaging, devices.Get);
            bool? trayError = null;
            messaging.OnDeviceErrorUpdated(hasErrors => trayError = hasErrors);

            using (var client = new IpcComClient(ProductType.IntelliViewLink))
            {
                errors.Merge(SystemStatusResponse.Parse(Request(client, "<request method=\"Status\" />")).SelectMany(s => s.Statuses));
                // SN1 does not get SN12's trouble even though "SN1" is a prefix of "SN12", so
                // serials are matched whole.
                Assert.Equal("Panel not responding", devices.Get("SN12").Errors.Single().Message);
                Assert.Empty(devices.Get("SN1").Errors);
                Assert.Equal("link.example", ((LinkViewModel)devices.Get("1")).Hostname);
                Assert.True(trayError);
                // The cache holds one entry, matching the single trouble line.
                Assert.Single(errors.ToList());

                // Removing a device takes only its own troubles, from the device and the tray.
                errors.Remove(devices.Get("SN1"));
                Assert.Single(devices.Get("SN12").Errors);
                errors.Remove(devices.Get("SN12"));
                Assert.Empty(devices.Get("SN12").Errors);
                Assert.False(trayError);
                // Merging the same line again brings the error back, because removal does not stop
                // later statuses from reporting it.
                File.WriteAllText(_troubles, "SN12 Panel not responding");
                errors.Merge(SystemStatusResponse.Parse(Request(client, "<request method=\"Status\" />")).SelectMany(s => s.Statuses));
                Assert.True(trayError);

                // With an empty troubles file the next status lists no troubles, and the merge
                // clears every error that is no longer reported.
                File.WriteAllText(_troubles, string.Empty);
                errors.Merge(SystemStatusResponse.Parse(Request(client, "<request method=\"Status\" />")).SelectMany(s => s.Statuses));
                Assert.Empty(devices.Get("SN12").Errors);
                Assert.Empty(errors);
                Assert.False(trayError);
            }
        }

        [Fact]
        public void RecipientsAreListedAndClearedOnTheAppsRequest()
        {
            using (var client = new IpcComClient(ProductType.IntelliViewLink))
            using (var app = new IpcClient(ProductType.IntelliViewLink, null))
            {
                var recipients = new ClientRecipientsResponse(Request(client, "<request method=\"Recipients\" />")).Clients;
                // The instance number and the address arrive as separate recipients, each with its
                // other field null.
                Assert.Equal(new[] { ("7", (string)null), (null, "10.1.1.5") }, recipients.Select(r => (r.InstanceNumber, r.IPAddress)));

                // The clear goes through the app's IpcClient rather than the request client. The
                // loop polls up to a hundred times until only one recipient is left.
                app.ClearRecipients(recipients.Take(1));
                for (int i = 0; i < 100 && new ClientRecipientsResponse(Request(client, "<request method=\"Recipients\" />")).Clients.Count > 1; i++)
                    System.Threading.Thread.Sleep(10);
                Assert.Equal(new[] { "10.1.1.5" }, new ClientRecipientsResponse(Request(client, "<request method=\"Recipients\" />")).Clients.Select(r => r.IPAddress));
            }
        }
    }
}
