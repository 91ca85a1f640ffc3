/*
 * Wires the link app's view models, device cache, settings and messaging together over a temporary
 * link directory and drives them without windows. Setup writes the link to the config file. Open
 * builds the device tree from the stored devices and starts its configuration monitor, which
 * reports unsaved changes through messaging, and SaveRequested writes the tree back. The tests
 * cover setup and the startup dialog, unsaved-change tracking, importing and deleting panels, and
 * the service commands.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using Fenrevel.Core.Files;
using Fenrevel.Licensing;
using Fenrevel.Link.Core;
using Fenrevel.Link.Core.ViewModels;
using Fenrevel.Link.Core.Xml;
using Fenrevel.RennoVex.Core.Licensing;
using Fenrevel.RennoVex.Files;
using Fenrevel.RennoVex.IntelliViewLink.ViewModels;
using Fenrevel.RennoVex.IntelliViewLink.Xml;
using Fenrevel.RennoVex.PanelImports.ViewModels;
using Fenrevel.RennoVex.Panels;
using Xunit;
using static Fenrevel.Tests.PanelFiles;

namespace Fenrevel.Tests.Link
{
    /// <summary>
    /// The link app's jobs below its windows, joined as the program's start joins them.
    /// </summary>
    public sealed class LinkAppTests : IDisposable
    {
        /// <summary>
        /// A new directory name for each test instance keeps tests from sharing a config file.
        /// </summary>
        readonly LinkDirectory _directory = new LinkDirectory(Path.Combine(Path.GetTempPath(), "link-" + Guid.NewGuid().ToString("N")));
        readonly IAppMessaging _messaging = new AppMessaging();
        readonly DeviceCommands _deviceCommands = new DeviceCommands();
        readonly DeviceViewModelCache _devices;
        readonly LinkSettings _settings;
        LinkPaneViewModel _tree;

        public LinkAppTests()
        {
            // Creators are chosen by device type. The link creator receives the device commands,
            // which is how the import command registered later appears on the link node.
            var factory = new DeviceViewModelFactory(new DeviceViewModelCreator())
                .Add(new LinkViewModelCreator(_deviceCommands, new AppCommands()), DeviceType.Link)
                .Add(new PanelViewModelCreator(), DeviceType.Panel);
            _devices = new DeviceViewModelCache(factory);
            // The config file is not created until a setup saves successfully.
            _settings = new LinkSettings(new ConfigXml(_directory.ConfigXml));
        }

        public void Dispose()
        {
            _tree?.Dispose();
            _messaging.Dispose();
            Directory.Delete(_directory.FullPath, true);
        }

        /// <summary>
        /// Fills and saves the setup window the way a user would. A failed save fails the calling
        /// test, so later steps can rely on the config file.
        /// </summary>
        void SetUp(string name, string email, string password)
        {
            var setup = new LinkWindowViewModel(_directory);
            setup.Name.Value = name;
            setup.Email.Value = email;
            setup.Password.Value = password;
            Assert.True(setup.SaveCommand.Execute());
            Assert.True(setup.IsSaved);
        }

        /// <summary>
        /// The tree over the stored devices, watched for unsaved changes.
        /// </summary>
        IntelliViewLinkViewModel Open()
        {
            // The tree is expected to hold one node, the link, and the cast takes that node's
            // device.
            _tree = new LinkPaneViewModel(_settings, _messaging, _devices);
            _tree.ConfigurationMonitor.Start();
            _devices.Update(_settings.Devices);
            return (IntelliViewLinkViewModel)_tree.Single().Device;
        }

        /// <summary>
        /// Records each dialog call. Configured is the answer ConfigureLink gives, so a test can
        /// make the configure step succeed or be refused.
        /// </summary>
        sealed class Dialogs : IDialogService
        {
            public bool Configured;
            public List<string> Calls = new List<string>();

            public bool ConfigureLink()
            {
                Calls.Add("configure");
                return Configured;
            }

            public void PromptCancellation() => Calls.Add("cancelled");
        }

        [Fact]
        public void SetupWritesTheLinkAndACancelShutsDown()
        {
            var invalid = new LinkWindowViewModel(_directory);
            invalid.Email.Value = "not an address";
            Assert.False(invalid.SaveCommand.Execute());
            Assert.False(_directory.ConfigXml.Exists);

            SetUp("Lobby link", "monitor@example.com", "pa55word");
            var link = (Fenrevel.RennoVex.IntelliViewLink.Xml.Link)_settings.Devices.Single();
            Assert.Equal(("Lobby link", "monitor@example.com", "pa55word"), (link.Name, link.Email, link.Password));

            var dialogs = new Dialogs { Configured = true };
            var shutDown = false;
            // The first run accepts the configuration and returns true. The second is refused, so
            // it prompts a cancellation, runs the shutdown action and returns false.
            Assert.True(Startup.Run(dialogs, () => shutDown = true));
            dialogs.Configured = false;
            Assert.False(Startup.Run(dialogs, () => shutDown = true));
            Assert.Equal(new[] { "configure", "configure", "cancelled" }, dialogs.Calls);
            Assert.True(shutDown);
        }

        /// <summary>
        /// Subscribes only for the wait and returns whether a report equal to expected arrived
        /// within five seconds. The subscription is disposed before returning.
        /// </summary>
        bool WaitForChanges(bool expected)
        {
            using (var seen = new ManualResetEventSlim())
            using (_messaging.OnConfigurationChanged(hasChanges => { if (hasChanges == expected) seen.Set(); }))
                return seen.Wait(5000);
        }

        [Fact]
        public void AnEditInTheTreeIsUnsavedUntilSaved()
        {
            SetUp("Lobby link", "monitor@example.com", "pa55word");
            var link = Open();
            // The freshly opened tree reports no unsaved changes first, so the true report below
            // comes from the edit.
            Assert.True(WaitForChanges(false));

            link.Email.Value = "desk@example.com";
            Assert.True(WaitForChanges(true));

            // Saving writes the tree to the config file, after which the monitor reports no
            // unsaved changes again.
            _messaging.SaveRequested();
            Assert.True(WaitForChanges(false));
            var stored = (Fenrevel.RennoVex.IntelliViewLink.Xml.Link)_settings.Devices.Single();
            // An empty password field keeps the stored password.
            Assert.Equal(("desk@example.com", "pa55word"), (stored.Email, stored.Password));
        }

        sealed class ImportDialog : IPanelConfigurationDialog
        {
            public IEnumerable<PanelConfigurationWrapper> Panels;
            public int Limit;

            public IEnumerable<PanelConfigurationWrapper> GetConfigurations(int panelLimit, Action limitExceededPrompt)
            {
                Limit = panelLimit;
                return Panels;
            }
        }

        [Fact]
        public void ImportedPanelsAreSavedWithTheLinkAndADeletedOneLeavesBoth()
        {
            SetUp("Lobby link", "monitor@example.com", "pa55word");
            // Configurations 1 and 2 give panels SN1 and SN2, the serials checked below.
            var dialog = new ImportDialog { Panels = new[] { new PanelConfigurationWrapper(Configuration(1, "127.0.0.2", "1234")), new PanelConfigurationWrapper(Configuration(2, "127.0.0.3", "1234")) } };
            using (var server = new LicenseServer(LicensedProducts.IntelliViewLink))
            using (var connections = new TrackedConnectionCount<IntelliViewLinkFeatures>(server, IntelliViewLinkFeatures.PanelConnections))
                _deviceCommands.Register(new ImportPanelsCommand(dialog, connections, server, _devices));
            var link = Open();

            // The link node's command is the import.
            ICommand import = link.Commands.Single();
            import.Execute(null);

            // Without the connection feature on the licence the import is not capped.
            Assert.Equal(int.MaxValue, dialog.Limit);
            // The import puts the panels under the link at once, but the settings get them only on
            // SaveRequested.
            Assert.Equal(new[] { "SN1", "SN2" }, _tree.Single().Devices.Select(d => d.Device.Id));
            _messaging.SaveRequested();
            Assert.Equal(new[] { "127.0.0.2", "127.0.0.3" }, _settings.Devices.OfType<Fenrevel.Link.Core.Xml.Panel>().Select(p => p.IPAddress));

            // The same panels a second time are refused, and later edits are still indexed.
            Assert.ThrowsAny<ArgumentException>(() => import.Execute(null));

            // What the delete command does once the user confirms.
            var first = link.Devices.First();
            // Removing a panel from the link's Devices takes it out of the tree and the cache at
            // once. The next save drops it from the file, and the link and the other panel stay.
            link.Devices.Remove(first);
            Assert.Equal(new[] { "SN2" }, _tree.Single().Devices.Select(d => d.Device.Id));
            Assert.Null(_devices.Get("SN1"));
            _messaging.SaveRequested();
            Assert.Equal(new[] { "SN2" }, _settings.Devices.OfType<Fenrevel.Link.Core.Xml.Panel>().Select(p => p.SerialNumber));
        }

        sealed class Executable : IExecutableFile
        {
            public List<string> Runs = new List<string>();
            public string FullPath => "IntelliViewLink.exe";
            public bool Exists => true;
            public void Delete() { }

            public bool RunAsAdmin(string arguments)
            {
                Runs.Add(arguments);
                return true;
            }
        }

        [Fact]
        public void ServiceCommandsRelaunchElevatedAndTheStateIsRead()
        {
            var executable = new Executable();
            using (var service = new ServiceViewModel("IntelliViewLink", new ElevatedApplicationLauncher(executable, "IntelliViewLink"), true))
            {
                service.StopCommand.Execute(null);
                service.StartCommand.Execute(null);
                // The list opens with a start that neither command asked for, so it is issued when
                // the view model is created.
                Assert.Equal(new[] { "-IntelliViewLink -start", "-IntelliViewLink -stop", "-IntelliViewLink -start" }, executable.Runs);

                // No such service runs here.
                var seen = new ManualResetEventSlim();
                // Status is set asynchronously, so the test waits up to five seconds for its
                // change notice.
                service.PropertyChanged += (s, e) => { if (e.PropertyName == nameof(ServiceViewModel.Status)) seen.Set(); };
                Assert.True(seen.Wait(5000));
                Assert.Equal("Current State: Stopped", service.Status);
            }
        }
    }
}
