/*
 * Exercises Downloader against a local TestServer. One test checks how a file is split into ranged
 * requests. The other checks that pausing and then starting again continues from the bytes already
 * written. Each test gets a fresh server and temp file from the field initializers, and Dispose
 * removes both.
 */
using System;
using System.IO;
using System.Linq;
using DownloadManagerGold.Core;
using Xunit;

namespace DownloadManagerGold.Tests
{
    public class DownloaderTests : IDisposable
    {
        private TestServer server = new TestServer();
        /// <summary>
        /// GetTempFileName creates an empty file, which is passed to the downloader as its local
        /// file and deleted in Dispose.
        /// </summary>
        private string file = Path.GetTempFileName();

        public void Dispose()
        {
            server.Dispose();
            File.Delete(file);
        }

        [Fact]
        public void FourSegmentsEachAskForTheirOwnPart()
        {
            byte[] data = server.Add("f", 100003);
            Downloader downloader = new Downloader(new ResourceLocation(server.Prefix + "f"), file, 4);
            downloader.Start();
            TestServer.WaitFor(() => !downloader.IsWorking, 10);

            Assert.Equal(DownloaderState.Ended, downloader.State);
            Assert.Equal(data, File.ReadAllBytes(file));
            // 100003 bytes over 4 segments gives 25000 bytes each, and the 3 leftover bytes go to
            // the last segment, which ends at 100002. The filter drops requests without a Range
            // header, and sorting is needed because segments request concurrently.
            Assert.Equal(new[] { "f bytes=0-24999", "f bytes=25000-49999", "f bytes=50000-74999", "f bytes=75000-100002" },
                server.Requests.Where(r => r.Contains("bytes")).OrderBy(r => r));
        }

        [Fact]
        public void PausedDownloadResumesWhereItStopped()
        {
            // A delay of 20 ms per 16384-byte chunk stretches the 1000000-byte body over about 62
            // chunks. That leaves time to pause once more than 100000 bytes have arrived.
            server.Delay = 20;
            byte[] data = server.Add("f", 1000000);
            Downloader downloader = new Downloader(new ResourceLocation(server.Prefix + "f"), file, 1);
            downloader.Start();
            TestServer.WaitFor(() => downloader.Transfered > 100000, 10);
            downloader.Pause();
            // Transfered is read after Pause, so the resumed request is expected to start exactly
            // at this offset.
            long transfered = downloader.Transfered;
            Assert.Equal(DownloaderState.Paused, downloader.State);

            downloader.Start();
            TestServer.WaitFor(() => !downloader.IsWorking, 20);

            Assert.Equal(DownloaderState.Ended, downloader.State);
            Assert.Equal(data, File.ReadAllBytes(file));
            Assert.Equal("f bytes=" + transfered + "-999999", server.Requests.Last());
        }
    }
}
