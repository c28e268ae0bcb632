/*
 * A settings panel that binds to one ScheduleQueue, shows its schedule options in the controls and
 * lists its scheduled downloads. GetQueue stores the queue, ReadVals copies its fields into the
 * controls and rebuilds the list together with two hashtables that link each row to its
 * ScheduledDownload, and SetEnabled then works out which controls are visible and enabled. After
 * that, each checkbox and radio handler calls SetEnabled and writes its one flag straight back to
 * the queue, and each value handler writes only its value. UpdateList refreshes the size, status
 * and time-left cells in place, and deletions run through QueueAction over the selected rows.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using DownloadManagerGold.Core.Properties;

namespace DownloadManagerGold.Core.UI
{
    public partial class QueueSettings : UserControl
    {

        #region Member Variables

        /// <summary>
        /// Indexes into ListViewItem.SubItems. Index 0 is the file name held in item.Text, and
        /// UpdateList writes to the literal indexes 1, 2 and 3 in this same order.
        /// </summary>
        private enum ListColumns
        {
            Size = 1,
            Status = 2,
            TimeLeft = 3
        }

        /// <summary>
        /// The work QueueAction does for each selected row, given the row and the ScheduledDownload
        /// mapped to it.
        /// </summary>
        private delegate void ActionQueue(ScheduledDownload sd, ListViewItem item);

        //pointer on processed queue
        /// <summary>
        /// Active schedule queue
        /// </summary>
        private ScheduleQueue activeQueue;

        /// <summary>
        /// Map from ListView item to ScheduledDownload
        /// </summary>
        private Hashtable mapItemToScheduledDownload = new Hashtable();

        /// <summary>
        /// Map from ScheduledDownload to ListViewItem
        /// </summary>
        private Hashtable mapScheduledDownloadToItem = new Hashtable();

        /// <summary>
        /// Set while ReadVals loads queue values into the controls. Only WriteVals checks it, and
        /// returns without writing while it is set.
        /// </summary>
        private bool isReading;

        
        #endregion

        /// <summary>
        /// InitializeComponent has to run first because SetInitialState sets properties on the
        /// controls it creates.
        /// </summary>
        public QueueSettings()
        {
            InitializeComponent();
            SetInitialState();
        }

        #region Event Handlers

        void QueueSettings_Load(object sender, EventArgs e)
        {
        }

        void QueueSettings_HandleDestroyed(object sender, EventArgs e)
        {
        }

        #endregion

        /// <summary>
        /// Updates remaining time for scheduled downloads
        /// </summary>
        public void UpdateList()
        {
            // With no queue bound, the maps are empty and there is nothing to refresh.
            if (activeQueue == null)
            {
                return;
            }
            for (int i = 0; i < lvwQueueFiles.Items.Count; i++)
            {
                ListViewItem item = lvwQueueFiles.Items[i];
                if (item == null)
                {
                    // A null row or a row with no mapped download ends the whole pass, so rows
                    // after it keep their old text until the next call.
                    return;
                }

                ScheduledDownload sd = mapItemToScheduledDownload[item] as ScheduledDownload;
                if (sd == null)
                {
                    return;
                }

                DownloaderState itemState;
                // Tag holds the state last drawn for the row. ShowScheduledDownload leaves it
                // null, and treating null as Working makes sure a new row is filled in on its
                // first pass.
                if (item.Tag == null)
                {
                    itemState = DownloaderState.Working;
                }
                else
                {
                    itemState = (DownloaderState)item.Tag;
                }

                // A row is rewritten while its state is Working or WaitingForReconnect, and also
                // whenever the state differs from the one in Tag. For example, a row tagged
                // Working is redrawn on every pass; once its Tag holds a state other than those
                // two, it is redrawn only when sd.State changes again.
                if (itemState != sd.State ||
                    itemState == DownloaderState.Working ||
                    itemState == DownloaderState.WaitingForReconnect)
                {
                    item.SubItems[1].Text = sd.Size;
                    item.SubItems[2].Text = sd.StatusString;
                    item.SubItems[3].Text = sd.TimeLeft;
                    item.Tag = sd.State;
                }
            }
        }

        /// <summary>
        /// Until GetQueue binds a queue this is the only layout, because SetEnabled returns early
        /// with no queue. Only the on-startup, start-at and stop-at checkboxes are left enabled.
        /// </summary>
        private void SetInitialState()
        {
            rbtnDaily.Enabled = false;
            rbtnOnceOn.Enabled = false;
            rbtnOneTime.Enabled = false;
            rbtnPeriodicSync.Enabled = false;
            chBoxOnStartup.Enabled = true;
            chBoxStartAgain.Enabled = false;
            chBoxStartAt.Enabled = true;
            chBoxStopAt.Enabled = true;
            chBoxSunday.Enabled = false;
            chBoxMonday.Enabled = false;
            chBoxTuesday.Enabled = false;
            chBoxWednesday.Enabled = false;
            chBoxThursday.Enabled = false;
            chBoxFriday.Enabled = false;
            chBoxSaturday.Enabled = false;
            numHours.Enabled = false;
            numMinutes.Enabled = false;
            numRetries.Enabled = false;
            startTimePicker.Enabled = false;
            stopTimePicker.Enabled = false;
            datePicker.Enabled = false;
        }


        /// <summary>
        /// Loads every setting from the bound queue into its control, then rebuilds the file list
        /// from the queue's ScheduledDownloads.
        /// </summary>
        private void ReadVals()
        {
            if (activeQueue == null)
            {
                return;
            }

            // Setting Checked and Value here raises the controls' change events, so their handlers
            // run during the load while this flag is up.
            isReading = true;
            rbtnOneTime.Checked = activeQueue.bOneTime;
            rbtnPeriodicSync.Checked = activeQueue.bPeriodic;
            rbtnDaily.Checked = activeQueue.bDaily;
            rbtnOnceOn.Checked = activeQueue.bOnceOn;
            chBoxOnStartup.Checked = activeQueue.bStartOnStartup;
            chBoxRetries.Checked = activeQueue.bRetries;
            chBoxStartAgain.Checked = activeQueue.bStartAgain;
            chBoxStartAt.Checked = activeQueue.bStartAtSpecTime;
            chBoxStopAt.Checked = activeQueue.bStopAtSpecTime;
            chBoxSunday.Checked = activeQueue.bSunday;
            chBoxMonday.Checked = activeQueue.bMonday;
            chBoxTuesday.Checked = activeQueue.bTuesday;
            chBoxWednesday.Checked = activeQueue.bWednesnday;
            chBoxThursday.Checked = activeQueue.bThursday;
            chBoxFriday.Checked = activeQueue.bFriday;
            chBoxSaturday.Checked = activeQueue.bSaturday;
            chBoxExitProgram.Checked = activeQueue.bExitWhenDone;
            chBoxTurnOffComputer.Checked = activeQueue.bTurnOffComputer;
            numHours.Value = activeQueue.nHoures;
            numMinutes.Value = activeQueue.nMinutes;
            numRetries.Value = activeQueue.nRetries;
            numSimlFiles.Value = activeQueue.nSimultanousFiles;
            startTimePicker.Value = activeQueue.StartTime;
            stopTimePicker.Value = activeQueue.StopTime;
            datePicker.Value = activeQueue.StartDate;
            isReading = false;

            // The rows and both maps are cleared together, so rows from an earlier queue can't
            // remain or stay mapped. CleanItUp is called before the downloads are enumerated.
            lvwQueueFiles.Items.Clear();
            mapItemToScheduledDownload.Clear();
            mapScheduledDownloadToItem.Clear();
            activeQueue.CleanItUp();
            for (int i = 0; i < activeQueue.ScheduledDownloads.Count; i++)
            {
                ShowScheduledDownload(activeQueue.ScheduledDownloads[i]);
            }
        }

        /// <summary>
        /// Adds the subitems in ListColumns order (Size, Status, TimeLeft) and registers the row in
        /// both maps, so UpdateList and the delete path can find it.
        /// </summary>
        private void ShowScheduledDownload(ScheduledDownload sd)
        {
            ListViewItem item = new ListViewItem();
            item.Text = sd.FileName;
            item.SubItems.Add(sd.Size);
            item.SubItems.Add(sd.StatusString);
            item.SubItems.Add(sd.TimeLeft);
            mapScheduledDownloadToItem[sd] = item;
            mapItemToScheduledDownload[item] = sd;
            lvwQueueFiles.Items.Add(item);
        }

        /// <summary>
        /// Copies every control back into the queue. nSimultanousFiles is not among them;
        /// numSimlFiles_ValueChanged stores that one.
        /// </summary>
        private void WriteVals()
        {
            if (isReading)
            {
                return;
            }

            if (activeQueue == null)
            {
                return;
            }


            activeQueue.bDaily = rbtnDaily.Checked;
            activeQueue.bOnceOn = rbtnOnceOn.Checked;
            activeQueue.bOneTime = rbtnOneTime.Checked;
            activeQueue.bPeriodic = rbtnPeriodicSync.Checked;
            activeQueue.bStartOnStartup = chBoxOnStartup.Checked;
            activeQueue.bRetries = chBoxRetries.Checked;
            activeQueue.bStartAgain = chBoxStartAgain.Checked;
            activeQueue.bStartAtSpecTime = chBoxStartAt.Checked;
            activeQueue.bStopAtSpecTime = chBoxStopAt.Checked;
            activeQueue.bSunday = chBoxSunday.Checked;
            activeQueue.bMonday = chBoxMonday.Checked;
            activeQueue.bTuesday = chBoxTuesday.Checked;
            activeQueue.bWednesnday = chBoxWednesday.Checked;
            activeQueue.bThursday = chBoxThursday.Checked;
            activeQueue.bFriday = chBoxFriday.Checked;
            activeQueue.bSaturday = chBoxSaturday.Checked;
            activeQueue.bExitWhenDone = chBoxExitProgram.Checked;
            activeQueue.bTurnOffComputer = chBoxTurnOffComputer.Checked;

            // The decimal values are cast to short, which drops any fraction. The designer caps
            // hours at 23, minutes at 59 and retries at 10000, and all of these fit in a short.
            activeQueue.nHoures = (short)numHours.Value;
            activeQueue.nMinutes = (short)numMinutes.Value;
            activeQueue.nRetries = (short)numRetries.Value;

            activeQueue.StartTime = (DateTime)startTimePicker.Value;
            activeQueue.StopTime = (DateTime)stopTimePicker.Value;
            activeQueue.StartDate = (DateTime)datePicker.Value;
        }

        /// <summary>
        /// Recomputes visibility and enablement from the current control states alone. The controls
        /// for periodic sync show only when rbtnPeriodicSync is checked, the one-time controls show
        /// only when rbtnOneTime is checked, and most schedule inputs also need chBoxStartAt
        /// checked.
        /// </summary>
        public void SetEnabled()
        {
            if (activeQueue == null)
            {
                return;
            }

            chBoxStartAgain.Visible = rbtnPeriodicSync.Checked;
            numHours.Visible = rbtnPeriodicSync.Checked;
            numMinutes.Visible = rbtnPeriodicSync.Checked;
            lblHours.Visible = rbtnPeriodicSync.Checked;
            lblMinutes.Visible = rbtnPeriodicSync.Checked;
            lblDaily.Visible = rbtnPeriodicSync.Checked;

            rbtnDaily.Visible = rbtnOneTime.Checked;
            rbtnOnceOn.Visible = rbtnOneTime.Checked;
            datePicker.Visible = rbtnOneTime.Checked;

            startTimePicker.Enabled = chBoxStartAt.Checked;
            stopTimePicker.Enabled = chBoxStopAt.Checked;

            rbtnDaily.Enabled = chBoxStartAt.Checked && rbtnOneTime.Checked;
            rbtnOnceOn.Enabled = chBoxStartAt.Checked && rbtnOneTime.Checked;
            // The date picker needs three things: start-at checked, one-time mode and "Once on".
            // For example, if Daily is chosen, the date picker is disabled and the day boxes are
            // enabled.
            datePicker.Enabled = chBoxStartAt.Checked && rbtnOneTime.Checked && rbtnOnceOn.Checked;


            // This is assigned before the next lines because numHours, numMinutes and their labels
            // read chBoxStartAgain.Enabled.
            chBoxStartAgain.Enabled = rbtnPeriodicSync.Checked && chBoxStartAt.Checked;
            numHours.Enabled = chBoxStartAgain.Enabled && chBoxStartAgain.Checked;
            numMinutes.Enabled = chBoxStartAgain.Enabled && chBoxStartAgain.Checked;

            lblHours.Enabled = chBoxStartAgain.Enabled && chBoxStartAgain.Checked;
            lblMinutes.Enabled = chBoxStartAgain.Enabled && chBoxStartAgain.Checked;
            lblDaily.Enabled = rbtnPeriodicSync.Checked && chBoxStartAt.Checked;

            // In one-time mode the day boxes also need Daily checked. In periodic mode they need
            // only start-at. If neither mode radio is checked, the day boxes keep their current
            // Enabled state.
            if (rbtnOneTime.Checked == true)
            {
                chBoxSunday.Enabled = chBoxStartAt.Checked && rbtnDaily.Checked;
                chBoxMonday.Enabled = chBoxStartAt.Checked && rbtnDaily.Checked;
                chBoxTuesday.Enabled = chBoxStartAt.Checked && rbtnDaily.Checked;
                chBoxWednesday.Enabled = chBoxStartAt.Checked && rbtnDaily.Checked;
                chBoxThursday.Enabled = chBoxStartAt.Checked && rbtnDaily.Checked;
                chBoxFriday.Enabled = chBoxStartAt.Checked && rbtnDaily.Checked;
                chBoxSaturday.Enabled = chBoxStartAt.Checked && rbtnDaily.Checked;
            }
            else if (rbtnPeriodicSync.Checked)
            {
                chBoxSunday.Enabled = chBoxStartAt.Checked;
                chBoxMonday.Enabled = chBoxStartAt.Checked;
                chBoxTuesday.Enabled = chBoxStartAt.Checked;
                chBoxWednesday.Enabled = chBoxStartAt.Checked;
                chBoxThursday.Enabled = chBoxStartAt.Checked;
                chBoxFriday.Enabled = chBoxStartAt.Checked;
                chBoxSaturday.Enabled = chBoxStartAt.Checked;
            }

            // The retry count follows its own checkbox, whatever the schedule mode.
            numRetries.Enabled = chBoxRetries.Checked;
        }


        /// <summary>
        /// Binds the panel to a queue and refreshes it. Passing null leaves the field null, so
        /// every handler becomes a no-op, but the controls keep showing whatever they held before.
        /// </summary>
        public void GetQueue(ScheduleQueue queue)
        {
            activeQueue = queue;
            if (activeQueue == null)
            {
                return;
            }

            //read vals from queue
            ReadVals();

            //set enable/disable
            SetEnabled();
            // These two are set after SetEnabled, which does not touch them. A queue limited to
            // one mode has the other mode's radio disabled.
            rbtnOneTime.Enabled = !activeQueue.bOnlyPeriodic;
            rbtnPeriodicSync.Enabled = !activeQueue.bOnlyOneTime;
            // Delete starts enabled only if a row is already selected.
            btnDelete.Enabled = !(0 == lvwQueueFiles.SelectedItems.Count); 

        }

        #region Delete scheduled downloads

        /// <summary>
        /// Runs the action on every selected row, walking from the last selection to the first. The
        /// delete action removes rows, which shrinks SelectedItems. Going backwards keeps the
        /// remaining indexes valid: with three rows selected it visits 2, then 1, then 0.
        /// </summary>
        private void QueueAction(ActionQueue action)
        {
            if (lvwQueueFiles.SelectedItems.Count > 0)
            {
                try
                {
                    lvwQueueFiles.BeginUpdate();
                    // The selection handler is detached while rows are removed, so it does not run
                    // for each row. It is called once afterwards with null arguments, which it
                    // ignores, to set the Delete button from the final selection.
                    lvwQueueFiles.ItemSelectionChanged -= lvwQueueFiles_ItemSelectionChanged;
                    for (int i = lvwQueueFiles.SelectedItems.Count - 1; i >= 0; i--)
                    {
                        ListViewItem item = lvwQueueFiles.SelectedItems[i];
                        action((ScheduledDownload)mapItemToScheduledDownload[item], item);
                    }
                    lvwQueueFiles.ItemSelectionChanged += lvwQueueFiles_ItemSelectionChanged;
                    lvwQueueFiles_ItemSelectionChanged(null, null);
                }
                finally
                {
                    // EndUpdate is in finally, so list painting resumes even if an action throws.
                    lvwQueueFiles.EndUpdate();
                }
            }
        }

        /// <summary>
        /// Asks for confirmation and then deletes every selected row, its map entries and its queue
        /// entry. The message box caption comes from ParentForm.Text, so the control must be hosted
        /// on a form when this runs.
        /// </summary>
        public void RemoveSelections()
        {
            ActionQueue delAction = null;

            if (activeQueue == null)
            {
                return;
            }

            DialogResult res = MessageBox.Show(Resources.STR_DELETE_OR_NOT, this.ParentForm.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            if (DialogResult.Yes == res)
            {
                if (delAction == null)
                {
                    delAction = delegate(ScheduledDownload sd, ListViewItem item) 
                    { 
                        // The row and both of its map entries are removed before the queue entry
                        // is deleted.
                        lvwQueueFiles.Items.RemoveAt(item.Index); 
                        mapItemToScheduledDownload.Remove(item);
                        mapScheduledDownloadToItem.Remove(sd);
                        activeQueue.DeleteScheduledDownload(sd); 
                    };
                }
                QueueAction(delAction);
            }
        }

        /// <summary>
        /// Removes only the row mapped to sd. Both map entries and the queue stay as they are. If
        /// sd has no row, nothing happens.
        /// </summary>
        public void RemoveItem(ScheduledDownload sd)
        {
            ListViewItem item = mapScheduledDownloadToItem[sd] as ListViewItem;
            if (item != null)
            {
                lvwQueueFiles.BeginUpdate();
                lvwQueueFiles.Items.Remove(item);
                lvwQueueFiles.EndUpdate();
            }
        }


        #endregion

        #region UI Events

        /// <summary>
        /// Each checkbox handler follows the same pattern: it ignores the change when no queue is
        /// bound, refreshes enablement, and then stores its own flag. SetEnabled reads only the
        /// controls, so this order does not change the stored value.
        /// </summary>
        private void chBoxOnStartup_CheckedChanged(object sender, EventArgs e)
        {
            if (activeQueue == null)
            {
                return;
            }
            SetEnabled();
            activeQueue.bStartOnStartup = chBoxOnStartup.Checked;
        }

        private void chBoxStartAt_CheckedChanged(object sender, EventArgs e)
        {
            if (activeQueue == null)
            {
                return;
            }
            SetEnabled();
            activeQueue.bStartAtSpecTime = chBoxStartAt.Checked;
        }

        private void chBoxStartAgain_CheckedChanged(object sender, EventArgs e)
        {
            if (activeQueue == null)
            {
                return;
            }
            SetEnabled();
            activeQueue.bStartAgain = chBoxStartAgain.Checked;
        }

        private void chBoxSunday_CheckedChanged(object sender, EventArgs e)
        {
            if (activeQueue == null)
            {
                return;
            }
            SetEnabled();
            activeQueue.bSunday = chBoxSunday.Checked;
        }

        private void chBoxWednesday_CheckedChanged(object sender, EventArgs e)
        {
            if (activeQueue == null)
            {
                return;
            }
            SetEnabled();
            activeQueue.bWednesnday = chBoxWednesday.Checked;
        }

        private void chBoxSaturday_CheckedChanged(object sender, EventArgs e)
        {
            if (activeQueue == null)
            {
                return;
            }
            SetEnabled();
            activeQueue.bSaturday = chBoxSaturday.Checked;
        }

        private void chBoxMonday_CheckedChanged(object sender, EventArgs e)
        {
            if (activeQueue == null)
            {
                return;
            }
            SetEnabled();
            activeQueue.bMonday = chBoxMonday.Checked;
        }

        private void chBoxThursday_CheckedChanged(object sender, EventArgs e)
        {
            if (activeQueue == null)
            {
                return;
            }
            SetEnabled();
            activeQueue.bThursday = chBoxThursday.Checked;
        }

        private void chBoxTuesday_CheckedChanged(object sender, EventArgs e)
        {
            if (activeQueue == null)
            {
                return;
            }
            SetEnabled();
            activeQueue.bTuesday = chBoxTuesday.Checked;
        }

        private void chBoxFriday_CheckedChanged(object sender, EventArgs e)
        {
            if (activeQueue == null)
            {
                return;
            }
            SetEnabled();
            activeQueue.bFriday = chBoxFriday.Checked;
        }

        private void chBoxStopAt_CheckedChanged(object sender, EventArgs e)
        {
            if (activeQueue == null)
            {
                return;
            }
            SetEnabled();
            activeQueue.bStopAtSpecTime = chBoxStopAt.Checked;
        }

        private void chBoxRetries_CheckedChanged(object sender, EventArgs e)
        {
            if (activeQueue == null)
            {
                return;
            }
            SetEnabled();
            activeQueue.bRetries = chBoxRetries.Checked;
        }

        private void chBoxExitProgram_CheckedChanged(object sender, EventArgs e)
        {
            if (activeQueue == null)
            {
                return;
            }
            SetEnabled();
            activeQueue.bExitWhenDone = chBoxExitProgram.Checked;
        }

        private void chBoxTurnOffComputer_CheckedChanged(object sender, EventArgs e)
        {
            if (activeQueue == null)
            {
                return;
            }
            SetEnabled();
            activeQueue.bTurnOffComputer = chBoxTurnOffComputer.Checked;
        }

        /// <summary>
        /// The radio handlers follow the checkbox pattern, and each stores only its own button's
        /// Checked state into the matching queue flag.
        /// </summary>
        private void rbtnOneTime_StateChanged(object sender, Elegant.Ui.ControlStateChangedEventArgs e)
        {
            if (activeQueue == null)
            {
                return;
            }
            SetEnabled();
            activeQueue.bOneTime = rbtnOneTime.Checked;
        }

        private void rbtnPeriodicSync_StateChanged(object sender, Elegant.Ui.ControlStateChangedEventArgs e)
        {
            if (activeQueue == null)
            {
                return;
            }
            SetEnabled();
            activeQueue.bPeriodic = rbtnPeriodicSync.Checked; 
        }

        private void rbtnOnceOn_StateChanged(object sender, Elegant.Ui.ControlStateChangedEventArgs e)
        {
            if (activeQueue == null)
            {
                return;
            }
            SetEnabled();
            activeQueue.bOnceOn = rbtnOnceOn.Checked;
        }

        private void rbtnDaily_StateChanged(object sender, Elegant.Ui.ControlStateChangedEventArgs e)
        {
            if (activeQueue == null)
            {
                return;
            }
            SetEnabled();
            activeQueue.bDaily = rbtnDaily.Checked;
        }

        /// <summary>
        /// The value handlers do not call SetEnabled, because times, dates and counts play no part
        /// in enablement.
        /// </summary>
        private void startTimePicker_ValueChanged(object sender, EventArgs e)
        {
            if (activeQueue == null)
            {
                return;
            }
            activeQueue.StartTime = (DateTime)startTimePicker.Value;
        }

        private void datePicker_ValueChanged(object sender, EventArgs e)
        {
            if (activeQueue == null)
            {
                return;
            }
            activeQueue.StartDate = (DateTime)datePicker.Value;
        }

        private void numHours_ValueChanged(object sender, EventArgs e)
        {
            if (activeQueue == null)
            {
                return;
            }
            // The designer range keeps this between 0 and 23 before the cast to short.
            activeQueue.nHoures = (short)numHours.Value;
        }

        private void numMinutes_ValueChanged(object sender, EventArgs e)
        {
            if (activeQueue == null)
            {
                return;
            }
            activeQueue.nMinutes = (short)numMinutes.Value;
        }

        private void stopTimePicker_ValueChanged(object sender, EventArgs e)
        {
            if (activeQueue == null)
            {
                return;
            }
            activeQueue.StopTime = (DateTime)stopTimePicker.Value;
        }

        private void numRetries_ValueChanged(object sender, EventArgs e)
        {
            if (activeQueue == null)
            {
                return;
            }
            activeQueue.nRetries = (short)numRetries.Value;
        }

        private void numSimlFiles_ValueChanged(object sender, EventArgs e)
        {
            if (activeQueue == null)
            {
                return;
            }
            activeQueue.nSimultanousFiles = (short)numSimlFiles.Value;
        }

        /// <summary>
        /// Pressing the mouse on a row starts a drag of that row's ScheduledDownload object, not
        /// the ListViewItem itself. DoDragDrop does not return until the drag ends. A press on
        /// empty space, or on an empty list, does nothing.
        /// </summary>
        private void lvwQueueFiles_MouseDown(object sender, MouseEventArgs e)
        {
            if (lvwQueueFiles.Items.Count == 0)
            {
                return;
            }
            ListViewItem item = lvwQueueFiles.GetItemAt(e.X, e.Y);
            if (item == null)
            {
                return;
            }
            ScheduledDownload sd = mapItemToScheduledDownload[item] as ScheduledDownload;
            DoDragDrop(sd, DragDropEffects.All);
        }

        /// <summary>
        /// Delete is enabled exactly when at least one row is selected. The arguments are never
        /// read, which is why QueueAction can call this with nulls.
        /// </summary>
        private void lvwQueueFiles_ItemSelectionChanged(object sender,
            ListViewItemSelectionChangedEventArgs e)
        {
            btnDelete.Enabled = !(0 == lvwQueueFiles.SelectedItems.Count); 
        }



        /// <summary>
        /// Routes through RemoveSelections, so the confirmation prompt always appears before
        /// anything is deleted.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            RemoveSelections();
        }

        #endregion
    }
}
