/*
 * Runs every step of the panel diagnostics workflow against a local TFTP server holding a panel
 * configuration, plus a program that answers the probe on the test port, then checks each step's
 * severity and messages. With the right user code every step succeeds. With a code the panel does
 * not know, step 1 blames the address or code and the login in step 2 only warns. Where nothing
 * answers, both steps fail, and a listener that replies with other text is reported as not a
 * panel.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Fenrevel.RennoVex.Core.Diagnostics;
using Fenrevel.RennoVex.Core.PanelDiagnostics;
using Xunit;
using static Fenrevel.Tests.PanelFiles;

namespace Fenrevel.Tests.Core
{
    public class PanelDiagnosticsTests
    {
        /// <summary>
        /// The settings, the probe answerer and the raw listener all use this port, and the steps
        /// reach them only through it.
        /// </summary>
        const int Port = 32101;

        /// <summary>
        /// Each step is awaited before the next one starts, so results[i] is the outcome of step i.
        /// </summary>
        static async Task<DiagnosticStepResult[]> Run(string ipAddress, string userCode)
        {
            var workflow = new PanelDiagnosticsWorkflow(new PanelDiagnosticSettings(ipAddress, userCode, Port));
            var results = new DiagnosticStepResult[workflow.StepCount];
            for (int i = 0; i < workflow.StepCount; i++)
                results[i] = await workflow.GetStep(i).RunAsync();
            return results;
        }

        [Fact]
        public async Task EachStepReachesThePanel()
        {
            using (var panel = new TftpServer())
            using (StandInProgram.ProbeAnswerer(Port, "1234"))
            {
                // The served file is named for user code 1234, so a run with any other code finds
                // no configuration.
                panel.Serve(FileName("1234"), Write(Configuration(1, "127.0.0.1", "1234")));
                var results = await Run("127.0.0.1", "1234");

                Assert.All(results, r => Assert.Equal(DiagnosticStepResultSeverity.Success, r.Severity));
                Assert.Equal("Connection is unsupervised", results[1].Details.PossibleCause);

                // A code the panel does not know: no database, and the login is only supervised.
                results = await Run("127.0.0.1", "9999");
                Assert.Equal(("The IP address or user code used was incorrect.", "The panel IP address or user code is incorrect"),
                    (results[1].DiagnosticMessage, results[1].Details.PossibleCause));
                Assert.Equal(DiagnosticStepResultSeverity.Warning, results[2].Severity);
                Assert.Equal("The user code is incorrect or connection is in use.", results[2].Details.PossibleCause);
            }
        }

        [Fact]
        public async Task WhereNoPanelAnswersTheDatabaseTimesOutAndTheLoginFails()
        {
            // Nothing listens on this loopback address, so neither UDP port 69 nor the test port
            // answers.
            var results = await Run("127.0.0.9", "1234");

            Assert.Equal(DiagnosticStepResultSeverity.Failure, results[1].Severity);
            Assert.Equal(("Unable to establish a connection with the panel at IP address 127.0.0.9",
                "The panel IP address is incorrect or UDP port 69 is blocked by the network."),
                (results[1].DiagnosticMessage, results[1].Details.PossibleCause));
            Assert.Equal(DiagnosticStepResultSeverity.Failure, results[2].Severity);
            Assert.Equal("Unable to establish a connection to the panel.", results[2].DiagnosticMessage);

            // Something that is not a panel answers on the port.
            var listener = new TcpListener(IPAddress.Loopback, Port);
            listener.Start();
            // Reads one line from the login, replies with text no panel would send, and closes the
            // connection.
            var answer = Task.Run(() =>
            {
                using (var client = listener.AcceptTcpClient())
                {
                    var stream = client.GetStream();
                    new StreamReader(stream).ReadLine();
                    var hello = Encoding.ASCII.GetBytes("HELLO\n");
                    stream.Write(hello, 0, hello.Length);
                }
            });
            // Only the login step runs here, so the listener has exactly one connection to accept.
            var login = await new PanelDiagnosticsWorkflow(new PanelDiagnosticSettings("127.0.0.1", "1234", Port)).GetStep(2).RunAsync();
            await answer;
            listener.Stop();
            Assert.Equal("Established a connection to IP Address 127.0.0.1. Connection was not a Fenrevel panel.", login.DiagnosticMessage);
        }
    }
}
