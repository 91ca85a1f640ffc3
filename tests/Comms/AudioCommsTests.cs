/*
 * Checks an AudioComms built on a client's comms through start, stop and release, using a counter
 * in place of the audio interface. The first Service call must leave it running with no PlayDone
 * yet. After Stop, two more Service calls must report PlayDone exactly once. Disposing the audio
 * and the client's comms twice, then calling them again, must throw nothing and must leave the
 * audio stopped.
 */
using System.Threading;
using Fenrevel.Network.Native;
using Fenrevel.RennoVex.ClientProtocol;
using Xunit;

namespace Fenrevel.Tests.Comms
{
    public class AudioCommsTests
    {
        [Fact]
        public void AudioRunsUntilStoppedAndTheNextServiceReportsPlayDoneOnce()
        {
            var audioInterface = new PlayDoneCounter();
            using (var client = new Client("/RennoVex", "RennoVex", false, false, CancellationToken.None))
            using (var audio = new AudioComms(audioInterface, client.ClientComms))
            {
                audio.Service();
                Assert.True(audio.IsRunning());
                Assert.Equal(0, audioInterface.PlayDoneCount);

                audio.Stop();
                Assert.False(audio.IsRunning());
                // Service is called twice here so that a PlayDone reported on every call would
                // give a count of 2 and fail the check.
                audio.Service();
                audio.Service();
                Assert.Equal(1, audioInterface.PlayDoneCount);

                // Released once more and used after, nothing is freed or reached twice.
                audio.Dispose();
                audio.Dispose();
                audio.Service();
                audio.Stop();
                Assert.False(audio.IsRunning());
                client.ClientComms.Dispose();
                client.ClientComms.Dispose();
                client.ClientComms.Service();
            }
        }

        /// <summary>
        /// Counts PlayDone calls; the other audio callbacks do nothing.
        /// </summary>
        sealed class PlayDoneCounter : AudioInterface
        {
            public int PlayDoneCount { get; private set; }

            public void PercentDone(double seconds, double totalSeconds)
            {
            }

            public void PlayDone()
            {
                PlayDoneCount++;
            }

            public void Message(int status, string text)
            {
            }

            public void MicTrouble(string source, string text, bool trouble)
            {
            }
        }
    }
}
