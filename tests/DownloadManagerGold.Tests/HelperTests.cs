/*
 * Checks three Core helpers: settings persistence as read through ExposeCoreSettings, PathHelper's
 * separator and registry lookups, and StartProcess.OpenURL. The settings test writes to the shared
 * Default instance and resets it at the end. The registry test deletes and recreates the program
 * key under the local machine hive, so it needs the rights to change that hive.
 */
using System;
using System.IO;
using DownloadManagerGold.Core;
using Microsoft.Win32;
using Xunit;

namespace DownloadManagerGold.Tests
{
    public class HelperTests
    {
        [Fact]
        public void SavedSettingsAreReadBack()
        {
            Core.Properties.Settings settings = Core.Properties.Settings.Default;
            settings.MaxSegments = 7;
            settings.DefaultSegments = 3;
            settings.DownloadFolder = Path.GetTempPath();
            settings.Save();
            // Saving and then reloading makes the asserted values come from the stored settings
            // rather than only from the in-memory copy.
            settings.Reload();
            Assert.Equal(7, ExposeCoreSettings.MaxSegmentsSetting);
            Assert.Equal(3, ExposeCoreSettings.DefaultSegmentsSetting);
            Assert.Equal(Path.GetTempPath(), ExposeCoreSettings.DefaultDownloadFolder);

            // Reset restores the defaults. The test checks only that the resulting default folder
            // exists on disk, not its value.
            settings.Reset();
            Assert.True(Directory.Exists(ExposeCoreSettings.DefaultDownloadFolder));
        }

        [Fact]
        public void PathHelperAddsTheSeparatorAndReadsTheLocation()
        {
            Assert.Equal("a" + Path.DirectorySeparatorChar, PathHelper.GetWithBackslash("a"));
            // A path that already ends with the separator gets no second one.
            Assert.Equal("a" + Path.DirectorySeparatorChar, PathHelper.GetWithBackslash("a" + Path.DirectorySeparatorChar));
            // Reading the location needs no write access to the machine hive, so it creates no key.
            Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\TorroMex\Download Manager Gold", false);
            // With the key deleted, ProgramFolder yields null rather than a folder.
            Assert.Null(PathHelper.ProgramFolder());
            Assert.Null(Registry.LocalMachine.OpenSubKey(@"SOFTWARE\TorroMex\Download Manager Gold"));
            // Creating the key with a Location value makes ProgramFolder return that value.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\TorroMex\Download Manager Gold\"))
                key.SetValue("Location", "/opt/dmg");
            Assert.Equal("/opt/dmg", PathHelper.ProgramFolder());
        }

        [Fact]
        public void OpenURLHandsTheAddressToXdgOpen()
        {
            // The shell script writes its first argument into a sibling .out file, so the test can
            // see exactly what was handed on.
            string script = Path.GetTempFileName(), opened = script + ".out";
            File.WriteAllText(script, "#!/bin/sh\necho \"$1\" > " + opened + "\n");
            System.Diagnostics.Process.Start("chmod", "+x " + script).WaitForExit();
            // Setting BROWSER makes an opener that honours it run the script in place of a real
            // browser.
            Environment.SetEnvironmentVariable("BROWSER", script);

            StartProcess.OpenURL("mailto:someone@example.com?subject=Hello");

            // The script runs in another process, so the test polls until the output file has
            // content.
            TestServer.WaitFor(() => File.Exists(opened) && File.ReadAllText(opened).Length > 0, 10);
            // The query string must arrive unaltered, followed by the newline that echo adds.
            Assert.Equal("mailto:someone@example.com?subject=Hello\n", File.ReadAllText(opened));
        }
    }
}
