/*
 * Tests the TFTP clients against a local tftpd: Client for whole-file get and put, and TftpClient
 * for awaited receives and for fetches polled through Start, Service and Success. A third test
 * drives TftpSequencer with stub fetches to check it starts one fetch per panel and no more than
 * four at once.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Fenrevel.Networking.Tftp;
using Fenrevel.Panel.Tftp;
using Xunit;

namespace Fenrevel.Tests.Tftp
{
    public class TftpTests
    {
        /// <summary>
        /// 1300 bytes is two full 512-byte blocks plus 276, so a transfer needs several blocks and
        /// ends with a short one.
        /// </summary>
        static readonly byte[] Content = Enumerable.Range(0, 1300).Select(i => (byte)i).ToArray();

        [Fact]
        public void GetAndPutTransferWholeFilesAndAMissingFileGivesTheServersError()
        {
            using (var server = new TftpServer(allowCreate: true))
            {
                server.Serve("a.bin", Content);
                // The server is given as host and port here and as a bare host below; both reach
                // port 69.
                var get = Client.CreateGet("127.0.0.1:69", "a.bin");
                Assert.True(get.Execute());
                Assert.Equal(Content, get.Content);

                // A multiple of the block size ends with an empty block.
                var put = Client.CreatePut("127.0.0.1", "b.bin", Content.Take(1024).ToArray());
                Assert.True(put.Execute());
                // Read straight from the server's folder, where allowCreate let the put write a
                // new file.
                Assert.Equal(Content.Take(1024), File.ReadAllBytes(Path.Combine(server.Folder, "b.bin")));

                var missing = Client.CreateGet("127.0.0.1", "missing.bin");
                Assert.False(missing.Execute());
                // The failure carries the server's own error text.
                Assert.Contains("not found", missing.ErrorMessage, System.StringComparison.OrdinalIgnoreCase);
            }
        }

        [Fact]
        public async Task PanelClientReceivesIntoAStreamAndInTheBackground()
        {
            using (var server = new TftpServer())
            {
                server.Serve("a.bin", Content);
                var client = new TftpClient("127.0.0.1", 69);
                var stream = new MemoryStream();
                // Receive reports success and fills the given stream; a missing file gives false.
                Assert.True(await client.Receive("a.bin", stream));
                Assert.Equal(Content, stream.ToArray());
                Assert.False(await client.Receive("missing.bin", new MemoryStream()));

                client.Start("a.bin");
                while (!client.Service())
                    Thread.Sleep(10);
                // Success gives the content once, then null.
                Assert.Equal(Content, client.Success());
                Assert.Null(client.Success());

                // A fetch started over an unfinished one gives only the later fetch's outcome.
                var large = new byte[1 << 20];
                server.Serve("large.bin", large);
                client.Start("missing.bin");
                // The second Start replaces the first unfinished fetch, so Service finishes with
                // the large file.
                client.Start("large.bin");
                while (!client.Service())
                    Thread.Sleep(10);
                Assert.Equal(large, client.Success());
            }
        }

        /// <summary>
        /// Stub fetch: each start sets RunningTftp and records its fullDb argument; the test clears
        /// RunningTftp to end that fetch.
        /// </summary>
        sealed class Fetch : ITftpSequencer
        {
            public bool RunningTftp { get; set; }
            public string Uri { get; set; }
            public List<bool> Started { get; } = new List<bool>();

            public void DbFetchInternal(bool fullDb)
            {
                RunningTftp = true;
                Started.Add(fullDb);
            }
        }

        [Fact]
        public void SequencerStartsOneFetchPerPanelAndAtMostFourAtOnce()
        {
            var sequencer = new TftpSequencer();
            var panels = Enumerable.Range(1, 6).Select(i => new Fetch { Uri = "panel" + i }).ToArray();
            sequencer.Add(panels[0], false);
            // The second Add for the same panel leaves one queued fetch, taking its fullDb value
            // of true.
            sequencer.Add(panels[0], true);
            foreach (var panel in panels.Skip(1))
                sequencer.Add(panel, false);

            sequencer.Service();
            Assert.Equal(new[] { true }, panels[0].Started);
            // Six panels are queued but only four start on the first Service.
            Assert.Equal(4, panels.Count(p => p.Started.Count == 1));

            panels[0].RunningTftp = false;
            // Panel 0's fetch has ended, freeing a slot: one more panel starts and none starts
            // twice.
            sequencer.Service();
            Assert.Equal(5, panels.Count(p => p.Started.Count == 1));
        }
    }
}
