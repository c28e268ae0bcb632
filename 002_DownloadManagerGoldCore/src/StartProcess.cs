using System;
using System.Diagnostics;

namespace DownloadManagerGold.Core
{
    public static class StartProcess
    {
        public static void OpenURL(string URL)
        {
            Process p = new Process();
            // Shell execution hands the address to the user's default browser; on Unix, xdg-open does.
            bool unix = Environment.OSVersion.Platform == PlatformID.Unix;
            p.StartInfo.FileName = unix ? "xdg-open" : URL;
            p.StartInfo.Arguments = unix ? "\"" + URL + "\"" : "";
            p.StartInfo.UseShellExecute = !unix;
            p.StartInfo.RedirectStandardOutput = false;
            p.Start();
            p.Dispose();
        }
    }
}
