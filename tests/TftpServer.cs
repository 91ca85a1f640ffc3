using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;

namespace Fenrevel.Tests
{
    /// <summary>
    /// Debian's tftpd-hpa on a loopback address and port 69 (the port the panel code uses),
    /// serving a folder of its own; stopped by its process id.
    /// </summary>
    public sealed class TftpServer : IDisposable
    {
        readonly int _processId;

        public TftpServer(string address = "127.0.0.1", bool allowCreate = false)
        {
            Address = address;
            Folder = Path.Combine(Path.GetTempPath(), "tftp-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            var arguments = $"-L -u root -p {(allowCreate ? "-c " : "")}-a {address}:69 -s {Folder}";
            using (var process = Process.Start(new ProcessStartInfo("/usr/sbin/in.tftpd", arguments) { UseShellExecute = false }))
                _processId = process.Id;
            WaitUntilBound();
        }

        public string Address { get; }

        public string Folder { get; }

        public void Serve(string fileName, byte[] content) => File.WriteAllBytes(Path.Combine(Folder, fileName), content);

        // Read from the kernel's socket table: a trial bind would race the server's own bind.
        bool IsBound()
        {
            var local = string.Concat(System.Net.IPAddress.Parse(Address).GetAddressBytes().Reverse().Select(b => b.ToString("X2"))) + ":0045";
            return File.ReadAllLines("/proc/net/udp").Any(line => line.Contains(" " + local + " "));
        }

        void WaitUntilBound()
        {
            for (var i = 0; i < 50 && !IsBound(); i++)
                Thread.Sleep(100);
            if (!IsBound())
                throw new InvalidOperationException("in.tftpd did not start on " + Address);
        }

        public void Dispose()
        {
            try
            {
                // Transfers run in forked children that still hold the port.
                using (var children = Process.Start("pkill", "-KILL -P " + _processId))
                    children.WaitForExit();
                using (var process = Process.GetProcessById(_processId))
                {
                    process.Kill();
                    process.WaitForExit(5000);
                }
            }
            catch (ArgumentException)
            {
            }
            for (var i = 0; i < 50 && IsBound(); i++)
                Thread.Sleep(100);
            Directory.Delete(Folder, true);
        }
    }
}
