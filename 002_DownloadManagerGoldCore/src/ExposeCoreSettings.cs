/*
 * Exposes three stored application settings, two segment counts and the download folder, as static
 * read-only properties.
 */
using DownloadManagerGold.Core;

namespace DownloadManagerGold.Core
{
    public static class ExposeCoreSettings
    {
        /// <summary>
        /// Every getter reads Settings.Default anew on each access; nothing is cached here.
        /// </summary>
        public static int MaxSegmentsSetting { get { return Properties.Settings.Default.MaxSegments; } }
        public static int DefaultSegmentsSetting { get { return Properties.Settings.Default.DefaultSegments; } }
        public static string DefaultDownloadFolder { get { return Properties.Settings.Default.DownloadFolder; } }
    }
}
