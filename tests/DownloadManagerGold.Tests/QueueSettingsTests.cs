/*
 * Drives the QueueSettings control inside a shown Form, finding its child controls by name. It
 * checks that GetQueue fills the controls from a ScheduleQueue and that edits to them are written
 * straight back to that queue. Each test gets a new form, control and queue named Main, and
 * Dispose disposes the form, which also disposes the control added to it. The last test runs a
 * real download against a TestServer and checks that UpdateList refreshes the size and state
 * columns of an existing list item.
 */
using System;
using System.IO;
using System.Windows.Forms;
using DownloadManagerGold.Core;
using DownloadManagerGold.Core.UI;
using Xunit;

namespace DownloadManagerGold.Tests
{
    public class QueueSettingsTests : IDisposable
    {
        private Form form = new Form();
        private QueueSettings settings = new QueueSettings();
        private ScheduleQueue queue = new ScheduleQueue("Main", false, false);

        public QueueSettingsTests()
        {
            // Showing the form creates the window handles of the control and its children, as when
            // the control is used in a running form.
            form.Controls.Add(settings);
            form.Show();
        }

        public void Dispose()
        {
            form.Dispose();
        }

        private T Find<T>(string name) where T : Control
        {
            // Find searches nested children too. Indexing [0] throws when no control has that
            // name, which fails the test.
            return (T)settings.Controls.Find(name, true)[0];
        }

        [Fact]
        public void ShowsTheQueueAndWritesChangesBack()
        {
            queue.nSimultanousFiles = 3;
            queue.bStartAgain = true;
            // The list shows only the file name part of the local path, here f.zip.
            queue.AddDownload(new ResourceLocation("http://127.0.0.1/f.zip"), Path.Combine(Path.GetTempPath(), "f.zip"), 1, false, false);
            settings.GetQueue(queue);

            Assert.Equal(3, Find<NumericUpDown>("numSimlFiles").Value);
            Assert.True(Find<CheckBox>("chBoxStartAgain").Checked);
            ListView list = Find<ListView>("lvwQueueFiles");
            Assert.Equal("f.zip", list.Items[0].Text);

            // No save or apply call follows these edits, so each control must update the queue as
            // soon as its value changes.
            Find<CheckBox>("chBoxOnStartup").Checked = true;
            Find<NumericUpDown>("numSimlFiles").Value = 1;
            DateTime time = new DateTime(2020, 5, 6, 7, 8, 0);
            Find<DateTimePicker>("startTimePicker").Value = time;
            Assert.True(queue.bStartOnStartup);
            Assert.Equal(1, queue.nSimultanousFiles);
            Assert.Equal(time, queue.StartTime);
        }

        [Fact]
        public void TheTwoRadioGroupsWorkApart()
        {
            settings.GetQueue(queue);
            RadioButton daily = Find<RadioButton>("rbtnDaily");
            RadioButton onceOn = Find<RadioButton>("rbtnOnceOn");
            Find<CheckBox>("chBoxStartAt").Checked = true;

            // Choosing periodic sets bPeriodic, clears bOneTime and also checks the Daily button
            // of the other group.
            Find<RadioButton>("rbtnPeriodicSync").PerformClick();
            Assert.True(queue.bPeriodic);
            Assert.False(queue.bOneTime);
            Assert.True(daily.Checked);

            Find<RadioButton>("rbtnOneTime").PerformClick();
            // Picking once-on in the second group switches the queue from daily to once-on and
            // unchecks Daily, while the first group keeps its one-time choice.
            onceOn.PerformClick();
            Assert.True(queue.bOneTime);
            Assert.False(queue.bPeriodic);
            Assert.True(queue.bOnceOn);
            Assert.False(queue.bDaily);
            Assert.False(daily.Checked);
        }

        [Fact]
        public void SetEnabledFollowsTheChoices()
        {
            settings.GetQueue(queue);
            // A fresh queue has start-at off, so the time and weekday controls begin disabled.
            Assert.False(Find<DateTimePicker>("startTimePicker").Enabled);
            Assert.False(Find<CheckBox>("chBoxMonday").Enabled);

            Find<CheckBox>("chBoxStartAt").Checked = true;
            Assert.True(Find<DateTimePicker>("startTimePicker").Enabled);
            Assert.True(Find<CheckBox>("chBoxMonday").Enabled);
            // The date picker needs once-on as well as start-at. The weekday boxes turn off again
            // once once-on is chosen, as the checks below show.
            Assert.False(Find<DateTimePicker>("datePicker").Enabled);

            Find<RadioButton>("rbtnOnceOn").PerformClick();
            Assert.True(Find<DateTimePicker>("datePicker").Enabled);
            Assert.False(Find<CheckBox>("chBoxMonday").Enabled);
        }

        [Fact]
        public void UpdateListShowsProgress()
        {
            using (TestServer server = new TestServer())
            {
                // 5000 bytes in one segment, small enough to finish well within the wait.
                server.Add("f", 5000);
                string file = Path.GetTempFileName();
                queue.AddDownload(new ResourceLocation(server.Prefix + "f"), file, 1, false, false);
                settings.GetQueue(queue);
                ListViewItem item = Find<ListView>("lvwQueueFiles").Items[0];
                // Before any start, the state column shows the downloader's state name,
                // NeedToPrepare.
                Assert.Equal("NeedToPrepare", item.SubItems[2].Text);

                queue.ScheduledDownloads[0].Start();
                // CanBeRemoved is polled as the sign that the download has finished.
                TestServer.WaitFor(() => queue.ScheduledDownloads[0].CanBeRemoved, 10);
                // The item fetched before the download is read again afterwards, so UpdateList has
                // to refresh existing items in place.
                settings.UpdateList();

                // 5000 / 1024 is about 4.88, shown rounded to one decimal as 4.9 KB.
                Assert.Equal("4.9 KB", item.SubItems[1].Text);
                Assert.Equal("Ended", item.SubItems[2].Text);
                File.Delete(file);
            }
        }
    }
}
