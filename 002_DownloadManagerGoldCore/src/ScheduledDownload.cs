/*
 * Wraps one queued download: the source, target path and segment count are serialized, while the
 * live Downloader is created on demand through DownloadManager.Instance or rebound after loading.
 * State and the display strings Size, StatusString and TimeLeft are derived from that downloader,
 * and a missing downloader reads as NeedToPrepare. Start creates the downloader on first use.
 * PreDelete and PreReStart take it out of DownloadManager, so a later Start makes a fresh one.
 */
using System;
using System.IO;

namespace DownloadManagerGold.Core
{
    /// <summary>
    /// One entry of a ScheduleQueue. Its downloader is not serialized with it; after a restart
    /// ScheduleQueue.BindToDownloaders joins the two again.
    /// </summary>
    [Serializable]
    public class ScheduledDownload
    {
        private ResourceLocation resourceLocation;
        private string localFile;
        private int segments;

        [NonSerialized]
        private Downloader downloader;

        public ScheduledDownload(ResourceLocation rl, string localFile, int segments)
        {
            resourceLocation = rl;
            this.localFile = localFile;
            this.segments = segments;
        }

        /// <summary>
        /// Shares the same ResourceLocation object and the same downloader, so both entries drive
        /// one download.
        /// </summary>
        public ScheduledDownload(ScheduledDownload sd)
            : this(sd.resourceLocation, sd.localFile, sd.segments)
        {
            downloader = sd.downloader;
        }

        public ResourceLocation ResourceLocation { get { return resourceLocation; } }
        public string LocalFile { get { return localFile; } }
        public Downloader Downloader { get { return downloader; } }
        public string FileName { get { return Path.GetFileName(localFile); } }

        public DownloaderState State
        {
            get { return downloader == null ? DownloaderState.NeedToPrepare : downloader.State; }
        }

        public bool IsWorking { get { return downloader != null && downloader.IsWorking; } }

        /// <summary>
        /// Not started yet, or paused; a finished or failed download does not start again by itself.
        /// </summary>
        public bool CanStart
        {
            // Ended and EndedWithError are excluded; PreReStart must first drop the downloader so
            // State falls back to NeedToPrepare.
            get { return State == DownloaderState.NeedToPrepare || State == DownloaderState.Paused; }
        }

        public bool CanBeRemoved { get { return State == DownloaderState.Ended; } }

        public string Size
        {
            get
            {
                // With no downloader or a negative FileSize the result is empty; otherwise 1536
                // bytes gives "1.5 KB" and 3145728 gives "3.0 MB".
                if (downloader == null || downloader.FileSize < 0)
                    return "";
                long bytes = downloader.FileSize;
                if (bytes < 1024)
                    return bytes + " B";
                if (bytes < 1024 * 1024)
                    return (bytes / 1024.0).ToString("0.0") + " KB";
                return (bytes / (1024.0 * 1024.0)).ToString("0.0") + " MB";
            }
        }

        public string StatusString
        {
            get
            {
                if (State == DownloaderState.EndedWithError)
                    return "Error: " + downloader.LastError.Message;
                // Integer percent with the multiplication first: 250 of 1000 bytes gives 25. The
                // FileSize > 0 test keeps the division off zero.
                if (State == DownloaderState.Working && downloader.FileSize > 0)
                    return "Working " + downloader.Transfered * 100 / downloader.FileSize + "%";
                return State.ToString();
            }
        }

        public string TimeLeft
        {
            get
            {
                // Only a working downloader is asked for its remaining time; any other state shows
                // an empty string.
                TimeSpan? left = IsWorking ? downloader.Left : null;
                return left.HasValue ? left.Value.ToString() : "";
            }
        }

        public void CreateDownloader(bool autoStart)
        {
            // The new downloader belongs to DownloadManager; autoStart decides whether it begins
            // at once.
            downloader = DownloadManager.Instance.Add(resourceLocation, localFile, segments, autoStart);
        }

        public void Start()
        {
            // The first Start creates the downloader already started; later calls resume the
            // existing one.
            if (downloader == null)
                CreateDownloader(true);
            else
                downloader.Start();
        }

        public void Stop()
        {
            if (downloader != null)
                downloader.Pause();
        }

        /// <summary>
        /// Lets a finished download run again, from the start.
        /// </summary>
        public void PreReStart()
        {
            if (State == DownloaderState.Ended || State == DownloaderState.EndedWithError)
                PreDelete();
        }

        /// <summary>
        /// Stops the downloader and takes it out of DownloadManager.
        /// </summary>
        public void PreDelete()
        {
            if (downloader == null)
                return;
            // The manager is told before the field is cleared, so the download does not stay in
            // DownloadManager; afterwards State reads NeedToPrepare.
            DownloadManager.Instance.RemoveDownload(downloader);
            downloader = null;
        }

        /// <summary>
        /// Takes downloader when it is this entry's own download, and says whether it did.
        /// </summary>
        public bool BindToDownloader(Downloader downloader)
        {
            // Both the local path and the URL must match by ordinal string equality; if either
            // differs, the current downloader is kept.
            if (downloader.LocalFile != localFile || downloader.ResourceLocation.URL != resourceLocation.URL)
                return false;
            this.downloader = downloader;
            return true;
        }
    }
}
