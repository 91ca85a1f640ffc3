using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Fenrevel.Core.Files;
using Fenrevel.RennoVex.PanelImports.ViewModels;
using Fenrevel.RennoVex.Panels;
using Fenrevel.RennoVex.Wpf;
using Xunit;
using static Fenrevel.Tests.PanelFiles;
using static Fenrevel.Tests.Wpf.WpfViewModelTests;

namespace Fenrevel.Tests.Wpf
{
    public class PanelImportTests
    {
        /// <summary>
        /// The import window's file dialog: the user picks the given files.
        /// </summary>
        sealed class PickedFiles : IFileDialog
        {
            public string[] Files { get; set; } = new string[0];

            public FileExtensions Extensions { get; } = new FileExtensions("Panel configuration files", ".Fenrevel_cfg");

            public IFilePath SelectFile(string defaultFileName) => throw new NotSupportedException();

            public IEnumerable<IFilePath> SelectFiles() => Files.Select(f => new FilePath(f));
        }

        /// <summary>
        /// The LAN's name for a panel of a panel network (PENETWORK, network number, panel index),
        /// given to a loopback address in /etc/hosts while the test runs.
        /// </summary>
        sealed class PanelNetworkName : IDisposable
        {
            const string Hosts = "/etc/hosts";
            readonly string _line;

            public PanelNetworkName(string name, string address)
            {
                _line = address + " " + name;
                File.WriteAllLines(Hosts, File.ReadAllLines(Hosts).Concat(new[] { _line }));
            }

            public void Dispose() => File.WriteAllLines(Hosts, File.ReadAllLines(Hosts).Where(l => l != _line));
        }

        /// <summary>
        /// The editor window, shown modally: the user types the panel's address and user code
        /// and saves; the window closes when the edit ends.
        /// </summary>
        static void EnterPanel(PanelImportEditorViewModel editor, string ipAddress, string userCode)
        {
            using (var ended = new ManualResetEventSlim())
            {
                editor.EditEnded += (s, e) => ended.Set();
                editor.IPAddress.Value = ipAddress;
                editor.UserCode.Value = userCode;
                editor.SaveCommand.Execute(null);
                Assert.True(ended.Wait(10000));
            }
        }

        [Fact]
        public async Task PanelsComeFromFilesAndOverTftpUpToTheLimit()
        {
            var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".Fenrevel_cfg");
            File.WriteAllBytes(file, Write(Configuration(1, "127.0.0.5", "1234", Networked("127.0.0.5", "127.0.0.6")), Configuration(2, "127.0.0.6", "1234")));
            var singles = new[] { Path.ChangeExtension(file, "5.Fenrevel_cfg"), Path.ChangeExtension(file, "6.Fenrevel_cfg") };
            File.WriteAllBytes(singles[0], Write(Configuration(5, "127.0.0.8", "1234")));
            File.WriteAllBytes(singles[1], Write(Configuration(6, "127.0.0.9", "1234")));
            try
            {
                using (var panel = new TftpServer("127.0.0.2"))
                {
                    panel.Serve(FileName("4321"), Write(Configuration(3, "127.0.0.7", "4321")));
                    var files = new PickedFiles { Files = new[] { file } };
                    var refused = 0;
                    // One panel already in the project, four allowed.
                    var imports = new PanelImportsViewModel(new PanelConfigurationRetriever(), files, () => new IPanelId[] { new PanelId("SN9", "127.0.0.9") }, 4, () => refused++);
                    var edited = new List<bool>();
                    imports.EditPanel += (s, editor) =>
                    {
                        edited.Add(editor.HasConfiguration);
                        // The file's gateway panel assigns its user to no building, so it comes
                        // without a user code and the editor opens for it; a new panel is entered
                        // and fetched over TFTP.
                        if (editor.HasConfiguration)
                            EnterPanel(editor, editor.IPAddress.Value, "1234");
                        else
                            EnterPanel(editor, "127.0.0.2", "4321");
                    };

                    imports.BrowseCommand.Execute(null);
                    await Until(() => imports.Panels.Count == 2);

                    // The same two panels again would make five.
                    Assert.True(imports.BrowseCommand.CanExecute(null));
                    imports.BrowseCommand.Execute(null);
                    await Until(() => refused == 1);
                    Assert.Equal(2, imports.Panels.Count);

                    await Task.Run(() => imports.AddSinglePanelCommand.Execute(null));
                    Assert.Equal(3, imports.Panels.Count);
                    Assert.False(imports.AddSinglePanelCommand.CanExecute(null));
                    Assert.Equal(new[] { true, false }, edited);

                    Assert.True(imports.SaveCommand.Execute());
                    Assert.Equal(new[] { ("Panel 1", "SN1", "127.0.0.5", "1234"), ("Panel 2", "SN2", "127.0.0.6", "1234"), ("Panel 3", "SN3", "127.0.0.2", "4321") },
                        imports.Result.Select(p => (p.Name, p.SerialNumber, p.IPAddress, p.UserCode)));

                    // A removed panel frees a slot; of two single panel files only the first fits,
                    // and the commands are told of both changes.
                    var changes = 0;
                    imports.AddSinglePanelCommand.CanExecuteChanged += (s, e) => changes++;
                    imports.RemoveCommand.Execute(imports.Panels.Last());
                    Assert.Equal(1, changes);
                    Assert.True(imports.AddSinglePanelCommand.CanExecute(null));
                    imports.DropCommand.Execute(singles);
                    await Until(() => changes == 2);
                    Assert.Equal(2, refused);
                    Assert.Equal(new[] { "SN1", "SN2", "SN5" }, imports.Panels.Select(p => p.SerialNumber));
                }
            }
            finally
            {
                File.Delete(file);
                singles.ForEach(File.Delete);
            }
        }

        [Fact]
        public async Task APanelNetworkIsFetchedFromItsGateway()
        {
            using (var gateway = new TftpServer("127.0.0.2"))
            using (var second = new TftpServer("127.0.0.3"))
            using (new PanelNetworkName("PENETWORK001001", "127.0.0.2"))
            {
                Assert.Equal("127.0.0.2", (await Dns.GetHostAddressesAsync("PENETWORK001001")).Single().ToString());
                gateway.Serve(FileName("1234"), Write(Configuration(1, "127.0.0.2", "1234", Networked("127.0.0.2", "127.0.0.3"))));
                second.Serve(FileName("1234"), Write(Configuration(2, "127.0.0.3", "1234")));
                var imports = new PanelImportsViewModel(new PanelConfigurationRetriever(), new PickedFiles(), () => new IPanelId[0], 10, () => Assert.Fail("within the limit"));
                // The network window, shown modally: the user enters the network number and the
                // user code, and the window closes when panels are found.
                imports.ImportNetwork += (s, network) =>
                {
                    using (var exit = new ManualResetEventSlim())
                    {
                        network.Exit += (_, __) => exit.Set();
                        network.NetworkNumber = 1;
                        network.UserCode.Value = "1234";
                        network.SaveCommand.Execute(null);
                        Assert.True(exit.Wait(20000));
                    }
                };

                await Task.Run(() => imports.AddPanelNetworkCommand.Execute(null));

                Assert.True(imports.SaveCommand.Execute());
                Assert.Equal(new[] { ("Panel 1", "127.0.0.2", "1234"), ("Panel 2", "127.0.0.3", "1234") },
                    imports.Result.Select(p => (p.Name, p.IPAddress, p.UserCode)));
            }
        }
    }
}
