/*
 * Drives the main window's commands against a local TestServer and a temporary download folder.
 * The constructor adds a fresh DownloadQueueExtension to App.Instance and opens MainForm; Dispose
 * undoes each step and reloads the core settings. Run executes a command while a Windows Forms
 * timer answers each new dialog in turn and records its title in seen, so tests can check both the
 * effect and which dialogs appeared.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DownloadManagerGold.Core;
using DownloadManagerGold.Core.UI;
using DownloadManagerGold.Properties;
using Xunit;
using CoreSettings = DownloadManagerGold.Core.Properties.Settings;

namespace DownloadManagerGold.Tests
{
    /// <summary>
    /// Runs each command of the main window as its button does, answering its dialogs.
    /// </summary>
    public class CommandTests : IDisposable
    {
        private TestServer server = new TestServer();
        private string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        private DownloadQueueExtension extension;
        private MainForm form;
        private List<string> seen = new List<string>();

        public CommandTests()
        {
            extension = new DownloadQueueExtension(folder);
            // New downloads are saved here, which the NewDownload test expects in the local path.
            // Dispose reloads the settings, so this unsaved change is dropped.
            CoreSettings.Default.DownloadFolder = folder;
            AppManager.Instance.Initialize(App.Instance);
            App.Instance.Extensions.Add(extension);
            form = new MainForm();
            form.Show();
        }

        public void Dispose()
        {
            form.Dispose();
            extension.Queue.Stop();
            App.Instance.Extensions.Remove(extension);
            CoreSettings.Default.Reload();
            server.Dispose();
            Directory.Delete(folder, true);
        }

        private ScheduleQueue Queue { get { return extension.Queue; } }

        private T Find<T>(Form dialog, string name) where T : Control
        {
            // Searches child controls at every depth and takes the first match; no match throws
            // IndexOutOfRangeException.
            return (T)dialog.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// Runs the command; each dialog that it opens gets the next answer, and its title is kept.
        /// </summary>
        private void Run(Elegant.Ui.Command command, params Action<Form>[] answers)
        {
            // Answers are used in order, one for each distinct dialog.
            Queue<Action<Form>> left = new Queue<Action<Form>>(answers);
            Timer timer = new Timer();
            timer.Interval = 200;
            Form last = null;
            // This timer ticks on the test thread's message loop, which keeps running inside any
            // modal dialog that command.Execute opens. Answers therefore arrive while Execute is
            // still blocked.
            timer.Tick += delegate
            {
                // Takes the last visible open form other than the main window. last keeps one
                // dialog from being answered twice while it is still closing.
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f != form && f.Visible);
                if (dialog == null || dialog == last || left.Count == 0)
                    return;
                last = dialog;
                seen.Add(dialog.Text);
                left.Dequeue()(dialog);
            };
            timer.Start();
            command.Execute();
            timer.Dispose();
        }

        private ScheduledDownload AddAndSelect(string name, int size)
        {
            server.Add(name, size);
            form.AddDownload(server.Prefix + name, 2);
            form.UpdateList();
            // The list is private, so it is read by reflection. Selecting the newest row makes
            // that entry the target of the selection-based commands.
            ListView list = (ListView)typeof(MainForm).GetField("lvwDownloads", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            list.Items[list.Items.Count - 1].Selected = true;
            return Queue.ScheduledDownloads.Last();
        }

        private static void Answer(Form dialog, string text)
        {
            // Clicks the dialog's first top-level button with this text. Only direct children are
            // searched, and Elegant.Ui.Button matches because it derives from Button.
            dialog.Controls.OfType<Button>().First(c => c.Text == text).PerformClick();
        }

        [Fact]
        public void NewDownloadAddsTheURLAndRefusesOtherText()
        {
            Run(ApplicationCommands.NewDownload, d => { Find<TextBox>(d, "txtURL").Text = server.Prefix + "f.zip"; Answer(d, "OK"); });
            Assert.Equal(Path.Combine(folder, "f.zip"), Queue.ScheduledDownloads.Single().LocalFile);

            // Text that is not a URL makes a second form appear, closed by the second answer. seen
            // then holds three titles: two edit dialogs and a message titled like the main form.
            Run(ApplicationCommands.NewDownload, d => { Find<TextBox>(d, "txtURL").Text = "f.zip"; Answer(d, "OK"); }, d => d.Close());
            Assert.Single(Queue.ScheduledDownloads);
            Assert.Equal(form.Text, seen[2]);
        }

        [Fact]
        public void EditTheDownloadChangesTheURL()
        {
            ScheduledDownload sd = AddAndSelect("a", 10);
            Run(ApplicationCommands.EditTheDownload, d => { Find<TextBox>(d, "txtURL").Text = server.Prefix + "b"; Answer(d, "OK"); });
            // Exactly one dialog opens, and it carries the edit title.
            Assert.Equal(Resources.STR_EDIT_DNLD, seen.Single());
            Assert.Equal(server.Prefix + "b", sd.ResourceLocation.URL);
        }

        [Fact]
        public void StartAndPauseDownloadWorkOnTheSelectedDownload()
        {
            // A slow server keeps the download in Working long enough to pause it. Delay is
            // cleared before resuming so the file finishes within the wait.
            server.Delay = 20;
            ScheduledDownload sd = AddAndSelect("a", 1000000);
            Run(ApplicationCommands.StartDownload);
            TestServer.WaitFor(() => sd.State == DownloaderState.Working, 10);
            Run(ApplicationCommands.PauseDownload);
            Assert.Equal(DownloaderState.Paused, sd.State);

            server.Delay = 0;
            Run(ApplicationCommands.StartDownload);
            TestServer.WaitFor(() => sd.CanBeRemoved, 10);
            // After pause and resume, the file must match the served bytes exactly.
            Assert.Equal(server.Files["a"], File.ReadAllBytes(sd.LocalFile));
        }

        [Fact]
        public void DeleteDownloadAsksFirst()
        {
            AddAndSelect("a", 10);
            // Closing the confirmation without Yes keeps the entry; only Yes removes it.
            Run(ApplicationCommands.DeleteDownload, d => d.Close());
            Assert.Single(Queue.ScheduledDownloads);
            Run(ApplicationCommands.DeleteDownload, d => Answer(d, "Yes"));
            Assert.Empty(Queue.ScheduledDownloads);
        }

        [Fact]
        public void PauseAllStopsTheQueueAndItsDownloads()
        {
            server.Delay = 20;
            ScheduledDownload sd = AddAndSelect("a", 1000000);
            // The queue itself is started here, so PauseAll is checked against both the queue flag
            // and the download.
            Queue.Start();
            TestServer.WaitFor(() => sd.State == DownloaderState.Working, 10);
            Run(ApplicationCommands.PauseAll);
            Assert.False(Queue.bIsRunning);
            Assert.Equal(DownloaderState.Paused, sd.State);
        }

        [Fact]
        public void RemoveCompletedLeavesTheRest()
        {
            ScheduledDownload done = AddAndSelect("a", 10);
            AddAndSelect("b", 10);
            done.Start();
            TestServer.WaitFor(() => done.CanBeRemoved, 10);
            Run(ApplicationCommands.RemoveCompleted);
            Assert.Equal("b", Queue.ScheduledDownloads.Single().FileName);
            // Removing the entry also takes its downloader out of DownloadManager.
            Assert.DoesNotContain(done.Downloader, DownloadManager.Instance.Downloads);
        }

        [Fact]
        public void SchedulerSettingsTakeEffectWhenItCloses()
        {
            Run(ApplicationCommands.Scheduler, d =>
            {
                // A start time one second ahead with start-at checked; the queue is given four
                // seconds to start after the dialog closes.
                Find<DateTimePicker>(d, "startTimePicker").Value = DateTime.Now.AddSeconds(1);
                Find<CheckBox>(d, "chBoxStartAt").Checked = true;
                d.Close();
            });
            TestServer.WaitFor(() => Queue.bIsRunning, 4);
            Assert.True(Queue.bIsRunning);
        }

        [Fact]
        public void OptionsDlgSavesTheSettings()
        {
            Run(ApplicationCommands.OptionsDlg, d =>
            {
                Find<NumericUpDown>(d, "numMaxSegments").Value = 8;
                // 9 exceeds the maximum of 8, so the dialog saves 8 as the default.
                Find<NumericUpDown>(d, "numDefaultSegments").Value = 9;
                Find<TextBox>(d, "txtDownloadFolder").Text = Path.GetTempPath();
                Answer(d, "OK");
            });
            // Reload rereads what Save wrote, so the asserts check persisted values. Reset then
            // restores the defaults for later tests.
            CoreSettings.Default.Reload();
            Assert.Equal(8, ExposeCoreSettings.MaxSegmentsSetting);
            Assert.Equal(8, ExposeCoreSettings.DefaultSegmentsSetting);
            Assert.Equal(Path.GetTempPath(), ExposeCoreSettings.DefaultDownloadFolder);
            CoreSettings.Default.Reset();
        }

        [Fact]
        public void MailMessageOpensAMailAddress()
        {
            string script = Path.Combine(folder, "browser"), opened = script + ".out";
            // A shell script given as BROWSER writes the address it is opened with into the opened
            // file. The test relies on the mail command opening its address through BROWSER.
            File.WriteAllText(script, "#!/bin/sh\necho \"$1\" > " + opened + "\n");
            System.Diagnostics.Process.Start("chmod", "+x " + script).WaitForExit();
            Environment.SetEnvironmentVariable("BROWSER", script);

            Run(ApplicationCommands.MailMessage);

            TestServer.WaitFor(() => File.Exists(opened) && File.ReadAllText(opened).Length > 0, 10);
            // The address must have an empty recipient, then the escaped subject resource, then a
            // body parameter.
            Assert.StartsWith("mailto:?subject=" + Uri.EscapeDataString(Resources.STR_MAIL_SUBJECT) + "&body=", File.ReadAllText(opened));
        }

        [Fact]
        public void AboutDialogShowsAMessage()
        {
            Run(ApplicationCommands.AboutDialog, d => d.Close());
            // Exactly one dialog, titled AboutDialog, opens.
            Assert.Equal(new[] { "AboutDialog" }, seen);
        }
    }
}
