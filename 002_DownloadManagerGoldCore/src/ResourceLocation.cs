using System;

namespace DownloadManagerGold.Core
{
    /// <summary>
    /// Where a file comes from.
    /// </summary>
    [Serializable]
    public class ResourceLocation
    {
        public ResourceLocation(string url)
        {
            URL = url;
        }

        public string URL { get; set; }
    }
}
