using System;
using System.Diagnostics;
using System.IO;

namespace Fenrevel.Tests
{
    /// <summary>
    /// The panel's PC Connect port stand-in (stubs/PanelProbeAnswerer) on 127.0.0.1, accepting
    /// the given codes unsupervised; stopped by its process id.
    /// </summary>
    public sealed class ProbeAnswerer : IDisposable
    {
        readonly int _processId;

        public ProbeAnswerer(int port, params string[] unsupervisedCodes)
        {
            var program = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PanelProbeAnswerer.exe");
            var start = new ProcessStartInfo("mono", $"\"{program}\" {port} {string.Join(" ", unsupervisedCodes)}") { UseShellExecute = false, RedirectStandardOutput = true };
            using (var process = Process.Start(start))
            {
                _processId = process.Id;
                // The program says when it listens.
                process.StandardOutput.ReadLine();
            }
        }

        public void Dispose()
        {
            using (var process = Process.GetProcessById(_processId))
            {
                process.Kill();
                process.WaitForExit(5000);
            }
        }
    }
}
