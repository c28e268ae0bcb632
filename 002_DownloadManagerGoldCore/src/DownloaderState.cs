/*
 * Lifecycle states of a download, from unprepared through working to ended.
 */
namespace DownloadManagerGold.Core
{
    public enum DownloaderState
    {
        NeedToPrepare,
        Preparing,
        Working,
        WaitingForReconnect,
        Paused,
        Ended,
        EndedWithError
    }
}
