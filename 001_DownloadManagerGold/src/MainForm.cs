/*
 * Shows the main window. It adds one button for each static field of ApplicationCommands, wires
 * each command's Executed event to a handler, and lists the queue's downloads in a ListView that a
 * one-second timer refreshes. Every handler reaches the queue through Queue, which looks up the
 * DownloadQueueExtension that App registers, so that extension must exist before any handler or
 * tick runs. Each row carries its ScheduledDownload in Tag, which Selected reads back.
 * OnMessageReceived and OnNewInstanceCreated are called by the single-instance proxy from another
 * thread and marshalled onto the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DownloadManagerGold.Core;
using DownloadManagerGold.Core.UI;
using DownloadManagerGold.Properties;
using DownloadManagerGold.Singleton;

namespace DownloadManagerGold
{
    /// <summary>
    /// The main window: a button for each of ApplicationCommands, and the queue's downloads.
    /// </summary>
    public class MainForm : Form, ISingleInstanceEnforcer
    {
        private FlowLayoutPanel panelCommands = new FlowLayoutPanel();
        private ListView lvwDownloads = new ListView();
        private Timer updateTimer = new Timer();
        /// <summary>
        /// Kept so that Dispose can detach the same delegates that the constructor attached.
        /// </summary>
        private Dictionary<Elegant.Ui.Command, EventHandler> handlers = new Dictionary<Elegant.Ui.Command, EventHandler>();

        public MainForm()
        {
            Text = Application.ProductName;
            Size = new Size(720, 420);

            panelCommands.Dock = DockStyle.Top;
            panelCommands.AutoSize = true;
            // Each public static field becomes a button, in the order GetFields returns them. Each
            // field's value must be an Elegant.Ui.Command for the cast below.
            foreach (System.Reflection.FieldInfo field in typeof(ApplicationCommands).GetFields())
            {
                Elegant.Ui.Button button = new Elegant.Ui.Button();
                button.Command = (Elegant.Ui.Command)field.GetValue(null);
                button.Text = button.Command.Name;
                button.AutoSize = true;
                panelCommands.Controls.Add(button);
            }

            lvwDownloads.Dock = DockStyle.Fill;
            lvwDownloads.View = View.Details;
            lvwDownloads.FullRowSelect = true;
            lvwDownloads.MultiSelect = false;
            lvwDownloads.Columns.Add("File Name", 250);
            lvwDownloads.Columns.Add("Size", 90);
            lvwDownloads.Columns.Add("Status", 200);
            lvwDownloads.Columns.Add("Time Left", 90);
            Controls.Add(lvwDownloads);
            // Added after the list because the control added last is docked first. The panel
            // therefore takes the top, and the list fills what is left.
            Controls.Add(panelCommands);

            handlers.Add(ApplicationCommands.NewDownload, NewDownload);
            handlers.Add(ApplicationCommands.EditTheDownload, EditTheDownload);
            // Start and Pause act on the selected row's download; with nothing selected they do
            // nothing.
            handlers.Add(ApplicationCommands.StartDownload, delegate { if (Selected != null) Selected.Start(); });
            handlers.Add(ApplicationCommands.PauseDownload, delegate { if (Selected != null) Selected.Stop(); });
            handlers.Add(ApplicationCommands.DeleteDownload, DeleteDownload);
            handlers.Add(ApplicationCommands.PauseAll, delegate { Queue.Stop(); });
            handlers.Add(ApplicationCommands.RemoveCompleted, RemoveCompleted);
            handlers.Add(ApplicationCommands.Scheduler, Scheduler);
            handlers.Add(ApplicationCommands.OptionsDlg, OptionsDlg);
            handlers.Add(ApplicationCommands.MailMessage, MailMessage);
            handlers.Add(ApplicationCommands.AboutDialog, AboutDialog);
            // Every command gets this form's handler once; Add throws on a duplicate key before
            // any subscription is made.
            foreach (KeyValuePair<Elegant.Ui.Command, EventHandler> handler in handlers)
                handler.Key.Executed += handler.Value;

            updateTimer.Interval = 1000;
            // A Forms timer ticks on the UI thread, so UpdateList can touch the list without
            // Invoke.
            updateTimer.Tick += delegate { UpdateList(); };
            updateTimer.Start();
        }

        public ScheduleQueue Queue
        {
            // Looks the extension up on every read and casts directly, so the extension must be
            // registered.
            get { return ((DownloadQueueExtension)AppManager.Instance.Application.GetExtensionByType(typeof(DownloadQueueExtension))).Queue; }
        }

        public ScheduledDownload Selected
        {
            // MultiSelect is off, so the first selected item is the whole selection.
            get { return lvwDownloads.SelectedItems.Count == 0 ? null : (ScheduledDownload)lvwDownloads.SelectedItems[0].Tag; }
        }

        /// <summary>
        /// Shows the queue's downloads, one row each in the queue's order.
        /// </summary>
        public void UpdateList()
        {
            // Reuses rows instead of clearing them: extra rows are cut from the end, missing rows
            // are appended, and each row is overwritten and retagged. For example, 5 rows and 3
            // downloads leave rows 0 to 2, so a selection by index survives each refresh.
            ReadOnlyCollection<ScheduledDownload> downloads = Queue.ScheduledDownloads;
            lvwDownloads.BeginUpdate();
            while (lvwDownloads.Items.Count > downloads.Count)
                lvwDownloads.Items.RemoveAt(lvwDownloads.Items.Count - 1);
            for (int i = 0; i < downloads.Count; i++)
            {
                // Rows are added one per pass, so i equals the count only when the list is exactly
                // one row short.
                if (i == lvwDownloads.Items.Count)
                    lvwDownloads.Items.Add(new ListViewItem(new string[4]));
                ListViewItem item = lvwDownloads.Items[i];
                item.Tag = downloads[i];
                item.SubItems[0].Text = downloads[i].FileName;
                item.SubItems[1].Text = downloads[i].Size;
                item.SubItems[2].Text = downloads[i].StatusString;
                item.SubItems[3].Text = downloads[i].TimeLeft;
            }
            lvwDownloads.EndUpdate();
        }

        /// <summary>
        /// Adds the URL to the queue, saved under its file name in the download folder; text that is
        /// not a URL shows STR_BAD_URL and adds nothing.
        /// </summary>
        public bool AddDownload(string url, int segments)
        {
            Uri uri;
            if (!IsURL(url, out uri))
                return false;
            // The file name is the last part of the URL's path. For example, a path of /a/b.zip
            // appends b.zip to the default download folder.
            string localFile = PathHelper.GetWithBackslash(ExposeCoreSettings.DefaultDownloadFolder) + System.IO.Path.GetFileName(uri.LocalPath);
            Queue.AddDownload(new ResourceLocation(url), localFile, segments, false, false);
            UpdateList();
            return true;
        }

        private bool IsURL(string url, out Uri uri)
        {
            // Accepts only absolute URLs with the http, https or ftp scheme. A bare host and path
            // is not absolute, and a file URL has an unlisted scheme, so both show the error.
            if (Uri.TryCreate(url, UriKind.Absolute, out uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps || uri.Scheme == Uri.UriSchemeFtp))
                return true;
            // The check shows the message itself, so callers only need to stop when it returns
            // false.
            MessageBox.Show(this, Resources.STR_BAD_URL, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }

        private void NewDownload(object sender, EventArgs e)
        {
            // Starts with an empty URL and the default segment count, which the dialog clamps into
            // its range.
            using (DownloadDialog dialog = new DownloadDialog(ApplicationCommands.NewDownload.Name, "", ExposeCoreSettings.DefaultSegmentsSetting))
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    AddDownload(dialog.URL, dialog.Segments);
            }
        }

        private void EditTheDownload(object sender, EventArgs e)
        {
            ScheduledDownload sd = Selected;
            if (sd == null)
                return;
            // Passing 0 as segments locks the count field, so editing changes only the URL.
            using (DownloadDialog dialog = new DownloadDialog(Resources.STR_EDIT_DNLD, sd.ResourceLocation.URL, 0))
            {
                Uri uri;
                if (dialog.ShowDialog(this) == DialogResult.OK && IsURL(dialog.URL, out uri))
                {
                    // The URL is set on the entry and, when it has one, on its downloader. The
                    // downloader creates each request from its own ResourceLocation, so the new
                    // URL applies from its next request.
                    sd.ResourceLocation.URL = dialog.URL;
                    if (sd.Downloader != null)
                        sd.Downloader.ResourceLocation.URL = dialog.URL;
                }
            }
        }

        private void DeleteDownload(object sender, EventArgs e)
        {
            ScheduledDownload sd = Selected;
            // Nothing is deleted without a selection or unless the user answers Yes.
            if (sd != null && MessageBox.Show(this, Resources.STR_DELETE_OR_NOT, Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                Queue.DeleteScheduledDownload(sd);
                UpdateList();
            }
        }

        private void RemoveCompleted(object sender, EventArgs e)
        {
            // ToList takes a snapshot first, so deleting does not change the sequence being
            // walked.
            foreach (ScheduledDownload sd in Queue.ScheduledDownloads.Where(sd => sd.CanBeRemoved).ToList())
                Queue.DeleteScheduledDownload(sd);
            UpdateList();
        }

        private void Scheduler(object sender, EventArgs e)
        {
            // A plain form, sized to the QueueSettings control, hosts it. A one-second timer
            // refreshes the settings list while the modal dialog is open, and the using statements
            // dispose all three when it closes.
            using (Form dialog = new Form())
            using (QueueSettings settings = new QueueSettings())
            using (Timer timer = new Timer())
            {
                dialog.Text = ApplicationCommands.Scheduler.Name;
                dialog.ClientSize = settings.Size;
                settings.Dock = DockStyle.Fill;
                dialog.Controls.Add(settings);
                settings.GetQueue(Queue);
                timer.Interval = 1000;
                timer.Tick += delegate { settings.UpdateList(); };
                timer.Start();
                dialog.ShowDialog(this);
            }
            // Once the dialog closes, the queue's timers restart after any change made in it, and
            // the list is redrawn.
            Queue.RestartTimers();
            UpdateList();
        }

        private void OptionsDlg(object sender, EventArgs e)
        {
            using (OptionsDlg dialog = new OptionsDlg())
            {
                dialog.ShowDialog(this);
            }
        }

        private void MailMessage(object sender, EventArgs e)
        {
            // Subject and body are percent-escaped so that spaces and ampersands in them do not
            // break the mailto query.
            StartProcess.OpenURL("mailto:?subject=" + Uri.EscapeDataString(Resources.STR_MAIL_SUBJECT) + "&body=" + Uri.EscapeDataString(Resources.STR_MAIL_BODY));
        }

        private void AboutDialog(object sender, EventArgs e)
        {
            MessageBox.Show(this, Application.ProductName + " " + Application.ProductVersion, ApplicationCommands.AboutDialog.Name);
        }

        /// <summary>
        /// Each URL that another start of the program hands on, and those of the first start, is
        /// added to the queue.
        /// </summary>
        public void OnMessageReceived(MessageEventArgs e)
        {
            // Proxy calls arrive on a remoting thread. Invoke reruns this method on the UI thread
            // and waits for it to return.
            if (InvokeRequired)
            {
                Invoke(new Action<MessageEventArgs>(OnMessageReceived), e);
                return;
            }
            // Message is the argument array. Each argument is tried as a URL, so one that is not a
            // URL shows the bad-URL message and is skipped.
            foreach (string url in (string[])e.Message)
                AddDownload(url, ExposeCoreSettings.DefaultSegmentsSetting);
        }

        public void OnNewInstanceCreated(EventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<EventArgs>(OnNewInstanceCreated), e);
                return;
            }
            // Restores a minimized window before activating it, so a second start brings the
            // running window forward.
            if (WindowState == FormWindowState.Minimized)
                WindowState = FormWindowState.Normal;
            Activate();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The timer is not part of the Controls tree, so it is disposed here.
                updateTimer.Dispose();
                // The commands are static, so a closed window lets go of them.
                foreach (KeyValuePair<Elegant.Ui.Command, EventHandler> handler in handlers)
                    handler.Key.Executed -= handler.Value;
            }
            base.Dispose(disposing);
        }
    }
}
