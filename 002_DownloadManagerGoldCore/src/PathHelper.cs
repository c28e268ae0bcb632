using Microsoft.Win32;
using System;
using System.IO;
using System.Windows.Forms;

namespace DownloadManagerGold.Core
{
    public static class PathHelper
    {
        public static string GetWithBackslash(string path)
        {
            // Only the platform separator is checked, so "C:/x/" still gets one appended.
            if (!path.EndsWith(Path.DirectorySeparatorChar.ToString()))
                path += Path.DirectorySeparatorChar;
            return path;
        }

        public static string ProgramFolder()
        {
            try
            {
                string regSubKey = @"SOFTWARE\TorroMex\Download Manager Gold\";

                // The key is opened for reading only, which an ordinary account may do; a missing
                // key, like any other failure, ends in the catch below.
                using (RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(regSubKey))
                {
                    // A missing "Location" value yields an empty string, so null only ever comes
                    // from the catch.
                    var programFolder = registryKey.GetValue("Location", "").ToString();
                    return programFolder;
                }
            }
            catch
            {
                return null;
            }
        }
    }
}
