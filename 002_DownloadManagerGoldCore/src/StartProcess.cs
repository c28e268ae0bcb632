using System.Diagnostics;

namespace DownloadManagerGold.Core
{
    public static class StartProcess
    {
        public static void OpenURL(string URL)
        {
            Process p = new Process();
            p.StartInfo.FileName = URL;
            // Shell execution hands the address to the user's default browser.
            p.StartInfo.UseShellExecute = true;
            p.StartInfo.RedirectStandardOutput = false;
            p.Start();
        }
    }
}
