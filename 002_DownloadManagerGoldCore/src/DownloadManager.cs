/*
 * Holds the process-wide list of downloaders, guarded by a recursive reader-writer lock. Add and
 * RemoveDownload hold the write lock only around the list change; starting and pausing a
 * downloader happen outside it, so a long pause holds no lock. Readers either get a copy through
 * Downloads or hold the lock themselves through LockDownloadList, disposing the handle to release
 * it.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace DownloadManagerGold.Core
{
    /// <summary>
    /// The program's one list of downloads.
    /// </summary>
    public class DownloadManager
    {
        static DownloadManager instance = new DownloadManager();

        private List<Downloader> downloads = new List<Downloader>();
        /// <summary>
        /// SupportsRecursion lets a thread that already holds the lock take it again, for example
        /// by reading Downloads inside its own LockDownloadList block.
        /// </summary>
        private ReaderWriterLockSlim downloadListLock = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);

        DownloadManager()
        {
        }

        public static DownloadManager Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// A copy of the list, taken under its read lock.
        /// </summary>
        public List<Downloader> Downloads
        {
            get
            {
                using (LockDownloadList(false))
                {
                    // The copy lets callers walk the list, or remove downloads while walking it,
                    // without holding the lock.
                    return new List<Downloader>(downloads);
                }
            }
        }

        public Downloader Add(ResourceLocation rl, string localFile, int segments, bool autoStart)
        {
            Downloader downloader = new Downloader(rl, localFile, segments);
            Add(downloader, autoStart);
            return downloader;
        }

        public void Add(Downloader downloader, bool autoStart)
        {
            using (LockDownloadList(true))
            {
                downloads.Add(downloader);
            }
            if (autoStart)
                downloader.Start();
        }

        public void RemoveDownload(Downloader downloader)
        {
            // Pause waits for the downloader's threads to stop before the downloader leaves the
            // list.
            downloader.Pause();
            using (LockDownloadList(true))
            {
                downloads.Remove(downloader);
            }
        }

        /// <summary>
        /// Holds a read lock (false) or a write lock (true) on the list until it is disposed.
        /// </summary>
        public IDisposable LockDownloadList(bool lockForWrite)
        {
            return new ListLock(downloadListLock, lockForWrite);
        }

        private class ListLock : IDisposable
        {
            private ReaderWriterLockSlim rwLock;
            private bool write;

            public ListLock(ReaderWriterLockSlim rwLock, bool write)
            {
                this.rwLock = rwLock;
                this.write = write;
                // The lock is entered here and left in Dispose. ReaderWriterLockSlim ties a lock
                // to the thread that entered it, so each handle must be disposed once, on the
                // thread that made it.
                if (write)
                    rwLock.EnterWriteLock();
                else
                    rwLock.EnterReadLock();
            }

            public void Dispose()
            {
                if (write)
                    rwLock.ExitWriteLock();
                else
                    rwLock.ExitReadLock();
            }
        }
    }
}
