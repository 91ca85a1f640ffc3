/*
 * Drives WPF view models and related helpers by executing their commands and then polling for the
 * state those commands leave behind. The sign-in and licence view models run against a
 * LicenseServer, and the diagnostics window runs against a TftpServer plus a probe answerer on a
 * fixed port. Pane ids and pane types go through an in-memory catalog, and the bundled icon and
 * recording sets are written to a temporary folder. Until is shared by the asynchronous tests:
 * each test calls a command's Execute, which returns before the work finishes, and then waits on
 * Until for the expected state.
 */
using System;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Fenrevel.Core.Files;
using Fenrevel.Licensing;
using Fenrevel.RennoVex.Core.Diagnostics;
using Fenrevel.RennoVex.Core.Licensing;
using Fenrevel.RennoVex.Core.PanelDiagnostics;
using Fenrevel.RennoVex.Wpf;
using Fenrevel.RennoVex.Wpf.Licensing.ViewModels;
using Fenrevel.RennoVex.Wpf.PanelDiagnostics.ViewModels;
using Xunit;
using static Fenrevel.Tests.PanelFiles;

namespace Fenrevel.Tests.Wpf
{
    public class WpfViewModelTests
    {
        /// <summary>
        /// Waits for what an asynchronous command (async void) leaves behind.
        /// </summary>
        internal static async Task Until(Func<bool> condition)
        {
            // Polls at most 200 times with 50 ms between checks, so it gives up after about ten
            // seconds. The check after the loop makes a timeout fail the test instead of returning
            // quietly.
            for (int i = 0; i < 200 && !condition(); i++)
                await Task.Delay(50);
            Assert.True(condition());
        }

        [Fact]
        public async Task SigningInIsRefusedAndNoLicenceIsShown()
        {
            using (var server = new LicenseServer(LicensedProducts.IntelliViewLink))
            {
                var registration = new RegistrationViewModel(server, server.License);
                registration.Username = "user";
                registration.SignInCommand.Execute(null);
                // With the password still empty, the error is set before Execute returns, so it
                // can be asserted without waiting.
                Assert.Equal("A username and password are required.", registration.Error);

                registration.Password = "password";
                registration.SignInCommand.Execute(null);
                // With both fields filled in, the sign-in runs asynchronously. The loading flag is
                // awaited separately so that IsSignedIn and CanExecute are only checked once the
                // call has finished.
                await Until(() => registration.Error == "Username or password is incorrect.");
                await Until(() => !registration.IsLoading);
                Assert.False(registration.IsSignedIn);
                Assert.False(registration.RegisterCommand.CanExecute(null));

                var licence = new LicenseViewModel(server);
                licence.RefreshCommand.Execute(null);
                // Without a licence, each field reads "Not available", and the subscription shows
                // as expired at default(DateTime), formatted with the current culture.
                Assert.Equal(("Not available", "Not available", "Not available"), (licence.LicenseId, licence.Model, licence.Customer));
                Assert.Equal(string.Format("Expired {0}", default(DateTime)), licence.SubscriptionString);
                licence.UnloadCommand.Execute(null);
            }
        }

        [Fact]
        public async Task DiagnosticsShowOneRowPerStepEachAddedWhenTheLastIsDone()
        {
            const int port = 32111;
            using (var panel = new TftpServer())
            using (StandInProgram.ProbeAnswerer(port, "1234"))
            {
                panel.Serve(FileName("1234"), Write(Configuration(1, "127.0.0.1", "1234")));
                var workflow = new PanelDiagnosticsWorkflow(new PanelDiagnosticSettings("127.0.0.1", "1234", port));
                var window = new DiagnosticsWindowViewModel(workflow, "Panel 1");
                // Each row shows as in progress when it is added, after every earlier row is done.
                var added = 0;
                window.Results.CollectionChanged += (s, e) =>
                {
                    // An add is counted only when the new last row is in progress and is the only
                    // row in progress, which shows that every earlier row had already finished.
                    if (e.Action == NotifyCollectionChangedAction.Add && window.Results.Last().InProgress && window.Results.Count(r => r.InProgress) == 1)
                        added++;
                };

                window.RunCommand.Execute(null);
                // Waits until every step has a row and the last row is no longer in progress.
                await Until(() => window.Results.Count == workflow.StepCount && !window.Results.Last().InProgress);

                Assert.Equal(workflow.StepCount, added);
                Assert.Equal(new[] { "Ping in progress...", "Attempting to retrieve panel database...", "Panel communications in progress..." },
                    window.Results.Select(r => r.InProgressName));
                Assert.All(window.Results, r => Assert.Equal(DiagnosticStepResultSeverity.Success, r.Severity));
                // Index 1 is the database retrieval step, which reports this possible cause even
                // though its severity is Success.
                Assert.Equal("Connection is unsupervised", window.Results[1].Details.PossibleCause);
                Assert.All(window.Results, r => Assert.False(string.IsNullOrEmpty(r.Message)));
            }
        }

        /// <summary>
        /// Pane type whose view is its arguments joined with commas, so the test can read the
        /// arguments back from the view.
        /// </summary>
        sealed class ListPaneType : PaneType
        {
            public ListPaneType(string id)
                : base(id)
            {
            }

            protected override object CreateView(string[] args) => string.Join(",", args);
        }

        [Fact]
        public void ASavedPaneIdResolvesToItsPaneType()
        {
            var catalog = new PaneTypeCatalog();
            catalog.Register(new ListPaneType("Devices"));
            // For example, type "Devices" with arguments "panel" and "3" gives an id whose string
            // form is saved here and parsed again below.
            var saved = catalog.Resolve("Devices").CreatePane("panel", "3").Id.ToString();

            // As a layout load turns a saved content id back into a pane.
            var id = PaneId.FromString(saved);
            var pane = catalog.Resolve(id.PaneTypeId).CreatePane(id.Arguments.ToArray());
            Assert.Equal(saved, pane.Id.ToString());
            // The title comes from the type id "Devices", and the view "panel,3" shows the
            // arguments survived the round trip in order.
            Assert.Equal(("Devices", "panel,3"), (pane.Title.Title, pane.View));
            // Ids match by case: another case is an unknown pane type.
            Assert.Null(catalog.Resolve("devices"));
        }

        [Fact]
        public void IconsAndRecordingsAreSavedToFilesAndKeptUnlessOverwritten()
        {
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "sets-" + Guid.NewGuid().ToString("N"))).FullName;
            FilePath In(string name) => new FilePath(Path.Combine(folder, name));
            // Decodes the first four bytes as ASCII. A PNG file begins with one non-ASCII byte
            // followed by "PNG", which is why the icon check below drops the first character.
            string Header(string name) => Encoding.ASCII.GetString(File.ReadAllBytes(In(name).FullPath), 0, 4);
            var culture = CultureInfo.CurrentUICulture;
            try
            {
                // A culture without resources of its own falls back to the bundled ones.
                CultureInfo.CurrentUICulture = new CultureInfo("fr-FR");
                var icons = new IconSet().ToList();
                var recordings = new AudioSet().ToList();
                Assert.All(icons, i => Assert.True(i.Save(In(i.DefaultFileName), false)));
                Assert.All(recordings, r => Assert.True(r.Save(In(r.DefaultFileName), false)));
                Assert.All(icons, i => Assert.Equal("PNG", Header(i.DefaultFileName).Substring(1)));
                Assert.All(recordings, r => Assert.Equal("RIFF", Header(r.DefaultFileName)));

                var recording = recordings.First();
                File.WriteAllText(In(recording.DefaultFileName).FullPath, "kept");
                // Without overwrite, Save returns false and leaves the existing file untouched.
                // With overwrite it returns true and replaces the file.
                Assert.False(recording.Save(In(recording.DefaultFileName), false));
                Assert.Equal("kept", Header(recording.DefaultFileName));
                Assert.True(recording.Save(In(recording.DefaultFileName), true));
                Assert.Equal("RIFF", Header(recording.DefaultFileName));
            }
            finally
            {
                // Restores the UI culture and deletes the folder even when an assertion fails, so
                // later tests see neither change.
                CultureInfo.CurrentUICulture = culture;
                Directory.Delete(folder, true);
            }
        }
    }
}
