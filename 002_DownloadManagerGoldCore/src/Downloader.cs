/*
 * Downloads one resource into a local file using worker threads. Start launches a background
 * thread running Run. On the first run, Run calls Prepare to read the length and range support and
 * plan the segments. It then starts one thread per unfinished segment and joins them all. Each
 * segment thread writes its own byte range through its own FileStream. Progress lives in the
 * segment objects, which are serialized with the downloader; threads, requests and timing fields
 * are not. Pause sets a flag, aborts every open request and joins the worker, whose state then
 * settles on Paused, Ended or EndedWithError.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Runtime.Serialization;
using System.Threading;

namespace DownloadManagerGold.Core
{
    /// <summary>
    /// Downloads one resource into a local file: in the asked number of segments, each its own
    /// ranged request writing its own part of the file, when the server gives the length and
    /// accepts ranges, otherwise in one. Serializable, so that its progress outlives the program.
    /// </summary>
    [Serializable]
    public class Downloader
    {
        [Serializable]
        private class Segment
        {
            public long StartPosition;
            // -1 while the length is unknown; such a segment ends where the response ends.
            public long Length;
            /// <summary>
            /// Bytes of this segment already written; StartPosition plus Transfered is both the
            /// file position and the range start for a resume.
            /// </summary>
            public long Transfered;
            public bool Done;
        }

        private ResourceLocation resourceLocation;
        private string localFile;
        private int requestedSegments;
        /// <summary>
        /// -1 means unknown, which is also what ContentLength gives when the server sends no
        /// length.
        /// </summary>
        private long fileSize = -1;
        private bool acceptsRanges;
        private List<Segment> segments = new List<Segment>();
        private DownloaderState state = DownloaderState.NeedToPrepare;
        private Exception lastError;

        [NonSerialized] private Thread worker;
        /// <summary>
        /// Every request made since Start, kept so that Pause can abort them; the list is also the
        /// lock object guarding itself.
        /// </summary>
        [NonSerialized] private List<WebRequest> requests;
        /// <summary>
        /// volatile so that segment threads see the flag Pause sets without taking a lock.
        /// </summary>
        [NonSerialized] private volatile bool pausing;
        /// <summary>
        /// Written by any failing segment thread; a later failure replaces an earlier one, and Run
        /// rethrows whichever is left.
        /// </summary>
        [NonSerialized] private Exception segmentError;
        [NonSerialized] private DateTime startTime;
        [NonSerialized] private long transferedAtStart;

        public Downloader(ResourceLocation rl, string localFile, int segments)
        {
            resourceLocation = rl;
            this.localFile = localFile;
            requestedSegments = segments;
        }

        public ResourceLocation ResourceLocation { get { return resourceLocation; } }
        public string LocalFile { get { return localFile; } }
        public DownloaderState State { get { return state; } }
        public Exception LastError { get { return lastError; } }

        /// <summary>
        /// -1 until the server has given the length.
        /// </summary>
        public long FileSize { get { return fileSize; } }

        public long Transfered
        {
            get
            {
                long transfered = 0;
                // Sums over a copy of the segment list while segment threads keep adding to each
                // count.
                foreach (Segment segment in segments.ToArray())
                    transfered += segment.Transfered;
                return transfered;
            }
        }

        public bool IsWorking
        {
            get
            {
                return state == DownloaderState.Preparing || state == DownloaderState.Working || state == DownloaderState.WaitingForReconnect;
            }
        }

        /// <summary>
        /// Bytes a second since the last start.
        /// </summary>
        public double Rate
        {
            get
            {
                double seconds = (DateTime.Now - startTime).TotalSeconds;
                // Counts only bytes since the last Start. For example, 3 MB done at that start, 5
                // MB now and 4 seconds elapsed give 0.5 MB a second.
                return IsWorking && seconds > 0 ? (Transfered - transferedAtStart) / seconds : 0;
            }
        }

        /// <summary>
        /// The time left at the current rate, or null when it cannot be told.
        /// </summary>
        public TimeSpan? Left
        {
            get
            {
                double rate = Rate;
                if (rate <= 0 || fileSize < 0)
                    return null;
                // For example, 10,000,000 bytes in all, 4,000,000 done and 500,000 a second leave
                // 12 seconds, rounded to whole seconds.
                return TimeSpan.FromSeconds(Math.Round((fileSize - Transfered) / rate));
            }
        }

        public void Start()
        {
            // A running or ended download ignores Start; a download in any other state begins.
            if (IsWorking || state == DownloaderState.Ended)
                return;
            pausing = false;
            lastError = null;
            requests = new List<WebRequest>();
            // Set before the thread starts, so IsWorking is true once Start returns and an
            // immediate second Start does nothing.
            state = segments.Count == 0 ? DownloaderState.Preparing : DownloaderState.Working;
            worker = new Thread(Run);
            worker.IsBackground = true;
            worker.Start();
        }

        /// <summary>
        /// Stops the download and waits until it has stopped; Start goes on from where each segment
        /// stopped.
        /// </summary>
        public void Pause()
        {
            // Read once, because Run sets worker to null when it finishes.
            Thread thread = worker;
            if (thread == null)
                return;
            pausing = true;
            // The flag is set before aborting, so blocked GetResponse or Read calls that throw are
            // taken as a pause rather than an error.
            lock (requests)
            {
                foreach (WebRequest request in requests)
                    request.Abort();
            }
            // Joins only the worker, which itself joins every segment thread it started, so those
            // have ended when this returns.
            thread.Join();
        }

        private void Run()
        {
            try
            {
                // Segments are planned only once; a resumed or deserialized download keeps its
                // plan and each segment's progress.
                if (segments.Count == 0)
                    Prepare();
                state = DownloaderState.Working;
                startTime = DateTime.Now;
                // The baseline for Rate, so bytes from earlier runs do not count toward the speed.
                transferedAtStart = Transfered;
                segmentError = null;

                List<Thread> threads = new List<Thread>();
                foreach (Segment segment in segments)
                {
                    if (segment.Done)
                        continue;
                    // Copied into a local so that each thread's delegate captures its own segment.
                    Segment s = segment;
                    Thread thread = new Thread(delegate() { DownloadSegment(s); });
                    thread.IsBackground = true;
                    thread.Start();
                    threads.Add(thread);
                }
                foreach (Thread thread in threads)
                    thread.Join();

                // Rethrown so that the catch below records it as the error unless a pause was
                // requested.
                if (segmentError != null)
                    throw segmentError;
                // After a pause, the unfinished segments keep their Transfered counts for the next
                // Start.
                state = pausing ? DownloaderState.Paused : DownloaderState.Ended;
            }
            catch (Exception e)
            {
                if (pausing)
                {
                    state = DownloaderState.Paused;
                }
                else
                {
                    lastError = e;
                    state = DownloaderState.EndedWithError;
                }
            }
            finally
            {
                // Cleared last, so Pause finds no worker once Run is done.
                worker = null;
            }
        }

        private void Prepare()
        {
            WebRequest request = CreateRequest();
            using (WebResponse response = request.GetResponse())
            {
                // This response is used only for its headers and then aborted; the segments fetch
                // the body again.
                fileSize = response.ContentLength;
                // Ranges are used only for HTTP responses that advertise byte ranges; other
                // schemes get one segment.
                acceptsRanges = response is HttpWebResponse && response.Headers["Accept-Ranges"] == "bytes";
                request.Abort();
            }

            int count = 1;
            if (fileSize > 0 && acceptsRanges)
                count = (int)Math.Max(1, Math.Min(requestedSegments, fileSize));
            List<Segment> planned = new List<Segment>();
            for (int i = 0; i < count; i++)
            {
                Segment segment = new Segment();
                segment.StartPosition = fileSize < 0 ? 0 : fileSize / count * i;
                // Boundaries fall at size / count * i, and the last segment takes the remainder.
                // For example, a size of 10 in 3 segments gives starts 0, 3 and 6 with lengths 3,
                // 3 and 4.
                segment.Length = fileSize < 0 ? -1 : (i == count - 1 ? fileSize : fileSize / count * (i + 1)) - segment.StartPosition;
                // A zero length, as with an empty file, counts as done, so no thread is started
                // for it.
                segment.Done = segment.Length == 0;
                planned.Add(segment);
            }
            using (FileStream file = new FileStream(localFile, FileMode.Create))
            {
                if (fileSize > 0)
                    file.SetLength(fileSize);
            }
            // Assigned only after the file exists, so a failure above leaves the download
            // unplanned and the next Start prepares again.
            segments = planned;
        }

        private WebRequest CreateRequest()
        {
            WebRequest request = WebRequest.Create(resourceLocation.URL);
            // The segments of one download go to one server at the same time.
            if (request is HttpWebRequest)
                ((HttpWebRequest)request).ServicePoint.ConnectionLimit = int.MaxValue;
            // Segment threads add requests while Pause may be walking the list, so both sides take
            // this lock.
            lock (requests)
            {
                requests.Add(request);
            }
            return request;
        }

        private void DownloadSegment(Segment segment)
        {
            try
            {
                WebRequest request = CreateRequest();
                if (acceptsRanges)
                {
                    // The resume point. For example, a segment starting at 300 with 120 done asks
                    // from 420 up to StartPosition + Length - 1, since ranges are inclusive.
                    long from = segment.StartPosition + segment.Transfered;
                    if (segment.Length < 0)
                        ((HttpWebRequest)request).AddRange(from);
                    else
                        ((HttpWebRequest)request).AddRange(from, segment.StartPosition + segment.Length - 1);
                }
                else
                {
                    // Without ranges a segment can only start over.
                    segment.Transfered = 0;
                }

                using (WebResponse response = request.GetResponse())
                using (Stream input = response.GetResponseStream())
                using (FileStream output = new FileStream(localFile, FileMode.OpenOrCreate, FileAccess.Write, FileShare.ReadWrite))
                {
                    // Each segment opens its own stream with ReadWrite sharing, so all segment
                    // streams can be open on the file at once.
                    output.Position = segment.StartPosition + segment.Transfered;
                    byte[] buffer = new byte[8192];
                    while (!pausing && !segment.Done)
                    {
                        // Never reads past the segment's end; for example, 1,000 bytes left reads
                        // at most 1,000 even though the buffer holds 8,192.
                        int wanted = segment.Length < 0 ? buffer.Length : (int)Math.Min(buffer.Length, segment.Length - segment.Transfered);
                        int read = input.Read(buffer, 0, wanted);
                        // A segment of known length expects more bytes, so a zero read before its
                        // end means the stream ended early.
                        if (read == 0 && segment.Length >= 0)
                            throw new IOException("The connection closed before the segment was complete.");
                        output.Write(buffer, 0, read);
                        segment.Transfered += read;
                        // A segment of unknown length ends at the first zero read; a known one
                        // ends when its count reaches the length.
                        segment.Done = read == 0 || segment.Transfered == segment.Length;
                    }
                }
            }
            catch (Exception e)
            {
                // Failures during a pause come from the aborted requests and are dropped.
                if (!pausing)
                    segmentError = e;
            }
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            // A download that was running when it was saved goes on as a paused one.
            if (IsWorking)
                state = DownloaderState.Paused;
        }
    }
}
