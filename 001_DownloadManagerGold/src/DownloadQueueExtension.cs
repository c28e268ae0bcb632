using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using DownloadManagerGold.Core;
using DownloadManagerGold.Core.Extensions;

namespace DownloadManagerGold
{
    /// <summary>
    /// Keeps the program's download queue: restores it and DownloadManager's downloads when the
    /// program starts, and saves both when it ends.
    /// </summary>
    public class DownloadQueueExtension : IExtension
    {
        private string queueFile;
        private string downloadsFile;
        private ScheduleQueue queue;

        public DownloadQueueExtension()
            : this(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "DownloadManagerGold"))
        {
        }

        public DownloadQueueExtension(string folder)
        {
            Directory.CreateDirectory(folder);
            queueFile = Path.Combine(folder, "queue.dat");
            downloadsFile = Path.Combine(folder, "downloads.dat");
            if (File.Exists(queueFile) && File.Exists(downloadsFile))
            {
                BinaryFormatter formatter = new BinaryFormatter();
                using (FileStream stream = File.OpenRead(downloadsFile))
                {
                    foreach (Downloader downloader in (List<Downloader>)formatter.Deserialize(stream))
                        DownloadManager.Instance.Add(downloader, false);
                }
                using (FileStream stream = File.OpenRead(queueFile))
                {
                    queue = (ScheduleQueue)formatter.Deserialize(stream);
                }
                queue.BindToDownloaders(DownloadManager.Instance.Downloads);
            }
            else
            {
                queue = new ScheduleQueue("Main", false, false);
            }
            queue.RestartTimers();
            if (queue.bStartOnStartup)
                queue.Start();
        }

        public ScheduleQueue Queue
        {
            get { return queue; }
        }

        /// <summary>
        /// Stops the downloads and saves the queue and the downloads; serializing the queue stops
        /// it, so this is done only when the program ends.
        /// </summary>
        public void Dispose()
        {
            queue.Stop();
            BinaryFormatter formatter = new BinaryFormatter();
            using (FileStream stream = File.Create(queueFile))
            {
                formatter.Serialize(stream, queue);
            }
            // Saving the queue drops its finished entries; their downloaders are not kept either.
            foreach (Downloader downloader in DownloadManager.Instance.Downloads)
                if (!queue.ScheduledDownloads.Any(sd => sd.Downloader == downloader))
                    DownloadManager.Instance.RemoveDownload(downloader);
            using (FileStream stream = File.Create(downloadsFile))
            {
                formatter.Serialize(stream, DownloadManager.Instance.Downloads);
            }
        }
    }
}
