using System;
using System.Diagnostics;
using System.IO;

namespace Fenrevel.Tests
{
    /// <summary>
    /// A stand-in program of stubs/ (built beside the tests) run under Mono until disposed; it
    /// says on its first line when it listens. Stopped by its process id.
    /// </summary>
    public sealed class StandInProgram : IDisposable
    {
        readonly int _processId;

        public StandInProgram(string program, string arguments)
        {
            var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, program);
            var start = new ProcessStartInfo("mono", $"\"{path}\" {arguments}") { UseShellExecute = false, RedirectStandardOutput = true };
            using (var process = Process.Start(start))
            {
                _processId = process.Id;
                process.StandardOutput.ReadLine();
            }
        }

        /// <summary>
        /// The panel's PC Connect port on 127.0.0.1, accepting the given codes unsupervised.
        /// </summary>
        public static StandInProgram ProbeAnswerer(int port, params string[] unsupervisedCodes) =>
            new StandInProgram("PanelProbeAnswerer.exe", $"{port} {string.Join(" ", unsupervisedCodes)}");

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
