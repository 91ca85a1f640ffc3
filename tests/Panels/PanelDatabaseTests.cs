/*
 * Drives PanelConfigurationRetriever against configuration files and loopback TFTP servers, and
 * parses a DSDB point table. Reading a file groups its panels into buildings from the network
 * definition. A network fetch takes the gateway's file and then the file of each panel it lists.
 * PanelConfigurationWrapper and DBFetcher summarize one fetched panel, and every TFTP test starts
 * and disposes its own server per address.
 */
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Fenrevel.Panel.Database;
using Fenrevel.Panels.Configuration.PanelFlash;
using Fenrevel.RennoVex.Panels;
using Xunit;
using static Fenrevel.Tests.PanelFiles;

namespace Fenrevel.Tests.Panels
{
    public class PanelDatabaseTests
    {
        /// <summary>
        /// xUnit creates a new instance per test, so each test gets its own retriever.
        /// </summary>
        readonly PanelConfigurationRetriever _retriever = new PanelConfigurationRetriever();

        [Fact]
        public async Task AFileGivesItsBuildingsAndASinglePanelFileANonNetworkedOne()
        {
            var path = Path.GetTempFileName();
            try
            {
                // Panel 1 carries a network definition listing both addresses and panel 2 has
                // none; together they make the one building "Main".
                File.WriteAllBytes(path, Write(Configuration(1, "127.0.0.2", "1234", Networked("127.0.0.2", "127.0.0.3")), Configuration(2, "127.0.0.3", "1234")));
                var building = (await _retriever.FromFileAsync(path)).Buildings.Single();
                Assert.Equal("Main", building.Name);
                Assert.Equal(new[] { "127.0.0.2", "127.0.0.3" }, building.Addresses.Select(a => a.IpAddress));
                Assert.Equal(new[] { "Panel 1", "Panel 2" }, building.Panels.Select(p => p.GetStruct<SystemOptions>().PanelName));

                File.WriteAllBytes(path, Write(Configuration(1, "127.0.0.2", "1234")));
                // A file without a network definition puts its panel in a building named by
                // DBFetcher.NonNetworkedBuildingName.
                Assert.Equal(DBFetcher.NonNetworkedBuildingName, (await _retriever.FromFileAsync(path)).Buildings.Single().Name);

                // A path that does not exist gives null rather than an exception.
                Assert.Null(await _retriever.FromFileAsync(path + ".missing"));
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public async Task OnePanelIsFetchedByItsUserCodeAndWrapped()
        {
            // Blank gives a keypad whose tables are at full size, as a panel's flash would hold.
            var keypad = Blank<Keypad>(FlashDataType.Keypad);
            keypad.DeviceHeader.DeviceType = PLinkDeviceType.LcdAnnunciator4X40;
            keypad.DeviceHeader.Name = "Lobby keypad";
            // Only "Stairs" has an alarm style; the expected result below leaves "Spare" out and
            // reports "Stairs" as number 1, its index in the list.
            var zones = new Zone { Header = Header(FlashDataType.Zone), ZoneData = new[] { new ZoneData { Name = "Spare" }, new ZoneData { Name = "Stairs", ZoneStyle = ZoneStyle.Alarm } } };
            using (var panel = new TftpServer("127.0.0.2"))
            {
                // FileName("1234") gives "1234_1234.Fenrevel_cfg", the name a fetch with user code
                // 1234 asks for.
                panel.Serve(FileName("1234"), Write(Configuration(1, "127.0.0.2", "1234", keypad, zones)));

                var wrapper = new PanelConfigurationWrapper(await _retriever.FromNetworkAsync("1234", "127.0.0.2"));
                Assert.Equal(("Panel 1", "SN1", "127.0.0.2", "1234", 32001), (wrapper.Name, wrapper.SerialNumber, wrapper.IPAddress, wrapper.UserCode, wrapper.PortNumber));
                Assert.Equal(new[] { "Lobby keypad" }, wrapper.PLinkDevices.Select(d => d.Name));
                Assert.Equal(new[] { ("Stairs", 1) }, wrapper.Zones.Select(z => (z.Name, z.Number)));

                // No file is served for user code 9999, so the fetch gives null.
                Assert.Null(await _retriever.FromNetworkAsync("9999", "127.0.0.2"));
                // A wrapper around a null configuration reports an empty user code instead of
                // throwing.
                Assert.Equal(string.Empty, new PanelConfigurationWrapper(null).UserCode);
                Assert.Equal(DBMode.Valid, (await DBFetcher.GetDBStatusFromNetwork("1234", "127.0.0.2")).DbMode);
                // The same missing file makes the status Inaccessible.
                Assert.Equal(DBMode.Inaccessible, (await DBFetcher.GetDBStatusFromNetwork("9999", "127.0.0.2")).DbMode);
            }
        }

        [Fact]
        public async Task ANetworkIsFetchedFromItsGatewayAndEachPanel()
        {
            using (var gateway = new TftpServer("127.0.0.2"))
            using (var second = new TftpServer("127.0.0.3"))
            {
                gateway.Serve(FileName("1234"), Write(Configuration(1, "127.0.0.2", "1234", Networked("127.0.0.2", "127.0.0.3"))));
                second.Serve(FileName("1234"), Write(Configuration(2, "127.0.0.3", "1234")));

                // The gateway's network definition lists both addresses, so its panel and then the
                // second server's panel are fetched, in that order.
                var building = (await _retriever.FromNetworkAsync(new NetworkFeedback(1), "1234", "127.0.0.2")).Buildings.Single();
                Assert.Equal(new[] { "127.0.0.2", "127.0.0.3" }, building.Panels.Select(p => new PanelConfigurationWrapper(p).IPAddress));

                // A panel of the network that cannot be fetched fails the whole network.
                File.Delete(Path.Combine(second.Folder, FileName("1234")));
                Assert.Null(await _retriever.FromNetworkAsync(new NetworkFeedback(1), "1234", "127.0.0.2"));
            }
        }

        [Fact]
        public void PointTableIsKeyedByPLinkAndPoint()
        {
            // Key "2:7", type PHOTO, then the numbers 2 to 28, so column n holds n for n from 2:
            // Photo.Current reads column 3 and RunTime column 26.
            var row = "2:7,PHOTO," + string.Join(",", Enumerable.Range(2, 27));
            // A header line and a blank line come before the rows; the second row is the same one
            // keyed 3:1.
            var database = new DSDB(Encoding.UTF8.GetBytes("header\r\n\r\n" + row + "\r\n" + row.Replace("2:7", "3:1")));
            database.Parse();

            Assert.Equal("PHOTO", database.Get(2, 7).Type);
            Assert.Equal(("3", "26"), (database.Get(2, 7).Photo.Current, database.Get(2, 7).RunTime));
            Assert.NotNull(database.Get(3, 1));
            // Keys are P-Link then point, so swapping the 2 and 7 finds no row.
            Assert.Null(database.Get(7, 2));
        }
    }
}
