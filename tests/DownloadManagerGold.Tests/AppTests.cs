/*
 * Integration tests of the application host against a local TestServer, each using its own
 * temporary folder that Dispose deletes. One test runs the app on an STA thread and checks that it
 * registers and that a second instance forwards its URL to the running queue. It then closes the
 * window and expects the queue to be saved. The other test fills a queue, disposes it
 * mid-download, and checks that a new extension over the same folder finishes the partial file
 * from what was kept.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DownloadManagerGold.Core;
using DownloadManagerGold.Singleton;
using Xunit;

namespace DownloadManagerGold.Tests
{
    public class AppTests : IDisposable
    {
        private TestServer server = new TestServer();
        private string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        public void Dispose()
        {
            server.Dispose();
            Directory.Delete(folder, true);
        }

        [Fact]
        public void StartRegistersTheAppAndALaterStartHandsOnItsURL()
        {
            // The later check for queue.dat under this folder depends on the app's configuration
            // going to XDG_CONFIG_HOME.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", folder);
            Thread ui = new Thread(() => App.Instance.Start(new[] { server.Prefix + "first.zip" }));
            // The Windows Forms message loop that Start runs needs a single-threaded apartment.
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            TestServer.WaitFor(() => App.Instance.MainForm != null && App.Instance.MainForm.Visible, 20);

            Assert.Same(App.Instance, AppManager.Instance.Application);
            DownloadQueueExtension extension = (DownloadQueueExtension)App.Instance.GetExtensionByType(typeof(DownloadQueueExtension));
            Assert.Contains(extension, App.Instance.Extensions);
            // A tracker with the same name finds the app already running, so it is not first and
            // sends its arguments to the running app.
            using (SingleInstanceTracker later = new SingleInstanceTracker("DownloadManagerGold", () => null))
            {
                Assert.False(later.IsFirstInstance);
                later.SendMessageToFirstInstance(new[] { server.Prefix + "second.zip" });
            }
            Assert.Equal(new[] { "first.zip", "second.zip" }, extension.Queue.ScheduledDownloads.Select(sd => sd.FileName));

            // Close has to run on the UI thread, so it goes through Invoke; Join then waits until
            // Start returns and the queue has been written.
            App.Instance.MainForm.Invoke(new Action(App.Instance.MainForm.Close));
            ui.Join();
            Assert.True(File.Exists(Path.Combine(folder, "DownloadManagerGold", "queue.dat")));
        }

        [Fact]
        public void TheQueueIsKeptAcrossRuns()
        {
            // Slows the server so the large file is still only partly fetched when the first
            // extension is disposed.
            server.Delay = 20;
            server.Add("done", 1000);
            byte[] half = server.Add("half", 1000000);
            DownloadQueueExtension first = new DownloadQueueExtension(folder);
            first.Queue.bStartOnStartup = true;
            foreach (string name in new[] { "done", "half" })
                first.Queue.AddDownload(new ResourceLocation(server.Prefix + name), Path.Combine(folder, name), 2, true, true);
            ScheduledDownload sd = first.Queue.ScheduledDownloads[1];
            // Waits until the small file is finished and more than 100000 bytes of the large one
            // have arrived.
            TestServer.WaitFor(() => first.Queue.ScheduledDownloads[0].CanBeRemoved && sd.Downloader.Transfered > 100000, 10);
            first.Dispose();
            long transfered = sd.Downloader.Transfered;
            int requests = server.Requests.Count;

            DownloadQueueExtension second = new DownloadQueueExtension(folder);
            ScheduledDownload restored = second.Queue.ScheduledDownloads.Single();
            // The restored entry must keep at least the bytes counted before disposal, not restart
            // from zero.
            Assert.True(restored.Downloader.Transfered >= transfered);
            TestServer.WaitFor(() => restored.CanBeRemoved, 20);
            second.Dispose();

            Assert.Equal(half, File.ReadAllBytes(Path.Combine(folder, "half")));
            // Among the requests after the first run, none may be for done and none may be a bare
            // "half " entry, so the second run neither fetches the finished file again nor
            // requests the large one whole.
            Assert.DoesNotContain(server.Requests.Skip(requests), r => r.StartsWith("done") || r == "half ");
        }
    }
}
