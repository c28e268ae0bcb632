/*
 * Runs ScheduleQueue against a local TestServer, saving downloads into a fresh temp folder per
 * test. The tests cover the limit on simultaneous downloads, start and stop times, the weekday
 * filter, tick jobs after restarts and serialization, periodic re-downloading, and restoring a
 * saved queue against saved downloaders. Private queue state is read through reflection where no
 * public member exposes it. Outcomes depend on timing through TestServer.Delay and the WaitFor
 * timeouts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using DownloadManagerGold.Core;
using Xunit;

namespace DownloadManagerGold.Tests
{
    public class QueueTests : IDisposable
    {
        private TestServer server = new TestServer();
        private string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        public QueueTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            server.Dispose();
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Each entry uses one segment and two false flags, and its local file is named after its
        /// server path inside the test folder.
        /// </summary>
        private void Add(ScheduleQueue queue, string name)
        {
            queue.AddDownload(new ResourceLocation(server.Prefix + name), Path.Combine(folder, name), 1, false, false);
        }

        [Fact]
        public void TickStartsUpToTheLimitAndAFailureKeepsNoSlot()
        {
            // 20 ms per 16384-byte chunk makes each 300000-byte file take about 19 chunks, or
            // roughly 0.4 s. That keeps downloads running long enough for overlaps to be counted.
            server.Delay = 20;
            ScheduleQueue queue = new ScheduleQueue("Main", false, false);
            queue.nSimultanousFiles = 2;
            // This first entry has no file on the server, so it is answered with 404. It must end
            // with an error without holding one of the two slots.
            Add(queue, "missing");
            foreach (string name in new[] { "a", "b", "c" })
            {
                server.Add(name, 300000);
                Add(queue, name);
            }

            queue.Start();
            int mostWorking = 0;
            TestServer.WaitFor(delegate
            {
                mostWorking = Math.Max(mostWorking, queue.ScheduledDownloads.Count(sd => sd.IsWorking));
                // The wait ends when nothing is working and nothing is still able to start.
                // mostWorking records the peak, sampled every 100 ms.
                return queue.ScheduledDownloads.All(sd => !sd.IsWorking && !sd.CanStart);
            }, 30);
            queue.Stop();

            // The sampled peak must equal the limit of 2.
            Assert.Equal(2, mostWorking);
            Assert.Equal(DownloaderState.EndedWithError, queue.ScheduledDownloads[0].State);
            Assert.Contains("404", queue.ScheduledDownloads[0].StatusString);
            foreach (string name in new[] { "a", "b", "c" })
                Assert.Equal(server.Files[name], File.ReadAllBytes(Path.Combine(folder, name)));
        }

        [Fact]
        public void StartAtTimeStartsOnATickedDayAndStopAtTimeStops()
        {
            ScheduleQueue queue = new ScheduleQueue("Main", false, false);
            queue.bStartAtSpecTime = true;
            // Start in 2 seconds and stop in 4. RestartTimers is called after the fields are set,
            // so the new times are the ones used.
            queue.StartTime = DateTime.Now.AddSeconds(2);
            queue.bStopAtSpecTime = true;
            queue.StopTime = DateTime.Now.AddSeconds(4);
            queue.RestartTimers();

            // Each wait allows 4 seconds, enough for the start at 2 seconds and the stop 2 seconds
            // after it.
            TestServer.WaitFor(() => queue.bIsRunning, 4);
            Assert.True(queue.bIsRunning);
            TestServer.WaitFor(() => !queue.bIsRunning, 4);
            Assert.False(queue.bIsRunning);
        }

        [Fact]
        public void StartAtTimeWaitsOnAnUntickedDay()
        {
            ScheduleQueue queue = new ScheduleQueue("Main", false, false);
            // Every weekday is unticked, so the start time passes without the queue running.
            queue.bSunday = queue.bMonday = queue.bTuesday = queue.bWednesnday = false;
            queue.bThursday = queue.bFriday = queue.bSaturday = false;
            queue.bStartAtSpecTime = true;
            queue.StartTime = DateTime.Now.AddSeconds(1);
            queue.RestartTimers();

            // The test sleeps 3 seconds, well past the 1-second start time, before checking.
            Thread.Sleep(3000);
            Assert.False(queue.bIsRunning);
        }

        [Fact]
        public void RestartingOrSavingAQueueLeavesOneTickJob()
        {
            ScheduleQueue queue = new ScheduleQueue("Main", false, false);
            // Start, Stop, Start and then serializing must not pile up tick jobs. The assertion
            // below shows that serializing leaves the queue not running, which is why Start is
            // called once more.
            queue.Start();
            queue.Stop();
            queue.Start();
            new BinaryFormatter().Serialize(new MemoryStream(), queue);
            Assert.False(queue.bIsRunning);
            queue.Start();

            // Each tick job runs UpdateDownloads once a second.
            System.Reflection.BindingFlags flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
            object timer = typeof(ScheduleQueue).GetField("_TickTimer", flags).GetValue(queue);
            // The private _Jobs collection of the private _TickTimer must hold exactly one entry.
            // The reflection throws if either field is renamed.
            Assert.Single((IEnumerable)timer.GetType().GetField("_Jobs", flags).GetValue(timer));
            queue.Stop();
        }

        [Fact]
        public void PeriodicStartDownloadsFinishedFilesAgain()
        {
            server.Add("p", 1000);
            // The last constructor argument is true here, and the test expects Start to download
            // an already finished entry again.
            ScheduleQueue queue = new ScheduleQueue("Periodic", false, true);
            Add(queue, "p");
            ScheduledDownload sd = queue.ScheduledDownloads[0];
            sd.Start();
            TestServer.WaitFor(() => sd.CanBeRemoved, 10);
            // With the finished file deleted, the final comparison can pass only if the queue
            // downloads it a second time.
            File.Delete(Path.Combine(folder, "p"));

            queue.Start();
            TestServer.WaitFor(() => sd.CanBeRemoved, 10);
            queue.Stop();

            Assert.Equal(server.Files["p"], File.ReadAllBytes(Path.Combine(folder, "p")));
        }

        [Fact]
        public void SavedQueueBindsToItsOwnDownloadersWithTheirProgress()
        {
            // 50 ms per chunk spreads each 2000000-byte file over about 123 chunks, so neither
            // finishes before Stop.
            server.Delay = 50;
            ScheduleQueue queue = new ScheduleQueue("Main", false, false);
            foreach (string name in new[] { "x", "y" })
            {
                server.Add(name, 2000000);
                Add(queue, name);
                // No queue.Start is called. The downloaders transfer after CreateDownloader(true),
                // as the wait below requires.
                queue.ScheduledDownloads.Last().CreateDownloader(true);
            }
            TestServer.WaitFor(() => queue.ScheduledDownloads.All(sd => sd.Downloader.Transfered > 0), 10);
            queue.Stop();
            // Progress is recorded after Stop so it can be compared with the restored downloaders.
            long[] transfered = queue.ScheduledDownloads.Select(sd => sd.Downloader.Transfered).ToArray();

            BinaryFormatter formatter = new BinaryFormatter();
            MemoryStream stream = new MemoryStream();
            formatter.Serialize(stream, queue);
            // The saved list is in the other order, so each entry has to find its own.
            List<Downloader> saved = DownloadManager.Instance.Downloads.Where(d => d.LocalFile.StartsWith(folder)).Reverse().ToList();
            formatter.Serialize(stream, saved);
            stream.Position = 0;
            // The queue and the downloader list share one stream and are read back in the order
            // they were written.
            ScheduleQueue restored = (ScheduleQueue)formatter.Deserialize(stream);
            // BindToDownloaders attaches each restored entry to its own downloader from the
            // reversed list. The asserts then expect the names in the original order, Paused
            // states and the byte counts recorded before saving.
            restored.BindToDownloaders((List<Downloader>)formatter.Deserialize(stream));

            Assert.Equal(new[] { "x", "y" }, restored.ScheduledDownloads.Select(sd => sd.FileName));
            Assert.All(restored.ScheduledDownloads, sd => Assert.Equal(DownloaderState.Paused, sd.State));
            Assert.Equal(transfered, restored.ScheduledDownloads.Select(sd => sd.Downloader.Transfered));
        }
    }
}
