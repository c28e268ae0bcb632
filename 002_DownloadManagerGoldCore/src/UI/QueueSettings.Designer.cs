namespace DownloadManagerGold.Core.UI
{
    partial class QueueSettings
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabCtrlSchedule = new System.Windows.Forms.TabControl();
            this.tabSchedule = new System.Windows.Forms.TabPage();
            this.panelSchedule = new Elegant.Ui.Panel();
            this.rbtnDaily = new Elegant.Ui.RadioButton();
            this.lblHours = new Elegant.Ui.Label();
            this.lblMinutes = new Elegant.Ui.Label();
            this.lblDaily = new Elegant.Ui.Label();
            this.numMinutes = new Elegant.Ui.NumericUpDown();
            this.numRetries = new Elegant.Ui.NumericUpDown();
            this.numHours = new Elegant.Ui.NumericUpDown();
            this.chBoxSaturday = new Elegant.Ui.CheckBox();
            this.chBoxFriday = new Elegant.Ui.CheckBox();
            this.chBoxThursday = new Elegant.Ui.CheckBox();
            this.chBoxWednesday = new Elegant.Ui.CheckBox();
            this.chBoxTuesday = new Elegant.Ui.CheckBox();
            this.chBoxMonday = new Elegant.Ui.CheckBox();
            this.chBoxSunday = new Elegant.Ui.CheckBox();
            this.stopTimePicker = new Elegant.Ui.DateTimePicker();
            this.datePicker = new Elegant.Ui.DateTimePicker();
            this.startTimePicker = new Elegant.Ui.DateTimePicker();
            this.chBoxTurnOffComputer = new Elegant.Ui.CheckBox();
            this.chBoxRetries = new Elegant.Ui.CheckBox();
            this.chBoxExitProgram = new Elegant.Ui.CheckBox();
            this.chBoxStopAt = new Elegant.Ui.CheckBox();
            this.chBoxStartAgain = new Elegant.Ui.CheckBox();
            this.chBoxStartAt = new Elegant.Ui.CheckBox();
            this.chBoxOnStartup = new Elegant.Ui.CheckBox();
            this.rbtnPeriodicSync = new Elegant.Ui.RadioButton();
            this.rbtnOnceOn = new Elegant.Ui.RadioButton();
            this.rbtnOneTime = new Elegant.Ui.RadioButton();
            this.tabFiles = new System.Windows.Forms.TabPage();
            this.panelQueue = new Elegant.Ui.Panel();
            this.btnDelete = new Elegant.Ui.Button();
            this.btnDown = new Elegant.Ui.Button();
            this.btnUp = new Elegant.Ui.Button();
            this.label2 = new Elegant.Ui.Label();
            this.label1 = new Elegant.Ui.Label();
            this.numSimlFiles = new Elegant.Ui.NumericUpDown();
            this.lvwQueueFiles = new System.Windows.Forms.ListView();
            this.clmName = new System.Windows.Forms.ColumnHeader();
            this.clmSize = new System.Windows.Forms.ColumnHeader();
            this.clmStatus = new System.Windows.Forms.ColumnHeader();
            this.clmTimeLeft = new System.Windows.Forms.ColumnHeader();
            this.panel1 = new Elegant.Ui.Panel();
            this.tabCtrlSchedule.SuspendLayout();
            this.tabSchedule.SuspendLayout();
            this.panelSchedule.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numMinutes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRetries)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHours)).BeginInit();
            this.tabFiles.SuspendLayout();
            this.panelQueue.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numSimlFiles)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabCtrlSchedule
            // 
            this.tabCtrlSchedule.Controls.Add(this.tabSchedule);
            this.tabCtrlSchedule.Controls.Add(this.tabFiles);
            this.tabCtrlSchedule.Location = new System.Drawing.Point(3, 3);
            this.tabCtrlSchedule.Name = "tabCtrlSchedule";
            this.tabCtrlSchedule.SelectedIndex = 0;
            this.tabCtrlSchedule.Size = new System.Drawing.Size(420, 359);
            this.tabCtrlSchedule.TabIndex = 0;
            // 
            // tabSchedule
            // 
            this.tabSchedule.Controls.Add(this.panelSchedule);
            this.tabSchedule.Location = new System.Drawing.Point(4, 22);
            this.tabSchedule.Name = "tabSchedule";
            this.tabSchedule.Padding = new System.Windows.Forms.Padding(3);
            this.tabSchedule.Size = new System.Drawing.Size(412, 333);
            this.tabSchedule.TabIndex = 0;
            this.tabSchedule.Text = "Schedule";
            this.tabSchedule.UseVisualStyleBackColor = true;
            // 
            // panelSchedule
            // 
            this.panelSchedule.Controls.Add(this.rbtnDaily);
            this.panelSchedule.Controls.Add(this.lblHours);
            this.panelSchedule.Controls.Add(this.lblMinutes);
            this.panelSchedule.Controls.Add(this.lblDaily);
            this.panelSchedule.Controls.Add(this.numMinutes);
            this.panelSchedule.Controls.Add(this.numRetries);
            this.panelSchedule.Controls.Add(this.numHours);
            this.panelSchedule.Controls.Add(this.chBoxSaturday);
            this.panelSchedule.Controls.Add(this.chBoxFriday);
            this.panelSchedule.Controls.Add(this.chBoxThursday);
            this.panelSchedule.Controls.Add(this.chBoxWednesday);
            this.panelSchedule.Controls.Add(this.chBoxTuesday);
            this.panelSchedule.Controls.Add(this.chBoxMonday);
            this.panelSchedule.Controls.Add(this.chBoxSunday);
            this.panelSchedule.Controls.Add(this.stopTimePicker);
            this.panelSchedule.Controls.Add(this.datePicker);
            this.panelSchedule.Controls.Add(this.startTimePicker);
            this.panelSchedule.Controls.Add(this.chBoxTurnOffComputer);
            this.panelSchedule.Controls.Add(this.chBoxRetries);
            this.panelSchedule.Controls.Add(this.chBoxExitProgram);
            this.panelSchedule.Controls.Add(this.chBoxStopAt);
            this.panelSchedule.Controls.Add(this.chBoxStartAgain);
            this.panelSchedule.Controls.Add(this.chBoxStartAt);
            this.panelSchedule.Controls.Add(this.chBoxOnStartup);
            this.panelSchedule.Controls.Add(this.rbtnPeriodicSync);
            this.panelSchedule.Controls.Add(this.rbtnOnceOn);
            this.panelSchedule.Controls.Add(this.rbtnOneTime);
            this.panelSchedule.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelSchedule.Id = "a0784f69-0dd9-4100-82b0-ecf96fb81f67";
            this.panelSchedule.Location = new System.Drawing.Point(3, 3);
            this.panelSchedule.Name = "panelSchedule";
            this.panelSchedule.Size = new System.Drawing.Size(406, 327);
            this.panelSchedule.TabIndex = 0;
            // 
            // rbtnDaily
            // 
            this.rbtnDaily.Id = "283085ea-478b-4dde-8aa9-ea35deee4632";
            this.rbtnDaily.Location = new System.Drawing.Point(13, 151);
            this.rbtnDaily.Name = "rbtnDaily";
            this.rbtnDaily.RadioGroupName = "OnceOrDaily";
            this.rbtnDaily.Size = new System.Drawing.Size(83, 18);
            this.rbtnDaily.TabIndex = 10;
            this.rbtnDaily.Text = "Daily";
            this.rbtnDaily.StateChanged += new Elegant.Ui.ControlStateChangedEventHandler(this.rbtnDaily_StateChanged);
            // 
            // lblHours
            // 
            this.lblHours.Id = "951db789-6802-4cac-8873-98a719001b48";
            this.lblHours.Location = new System.Drawing.Point(195, 114);
            this.lblHours.Name = "lblHours";
            this.lblHours.Size = new System.Drawing.Size(35, 20);
            this.lblHours.TabIndex = 122;
            this.lblHours.Text = "hour(s)";
            this.lblHours.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblMinutes
            // 
            this.lblMinutes.Id = "2175cab3-155b-48e0-a96d-66273ce546f7";
            this.lblMinutes.Location = new System.Drawing.Point(316, 114);
            this.lblMinutes.Name = "lblMinutes";
            this.lblMinutes.Size = new System.Drawing.Size(51, 20);
            this.lblMinutes.TabIndex = 122;
            this.lblMinutes.Text = "minute(s)";
            this.lblMinutes.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblDaily
            // 
            this.lblDaily.Id = "c05c715b-eed9-46a3-9fe7-489d672ce6a8";
            this.lblDaily.Location = new System.Drawing.Point(13, 169);
            this.lblDaily.Name = "lblDaily";
            this.lblDaily.Size = new System.Drawing.Size(63, 20);
            this.lblDaily.TabIndex = 122;
            this.lblDaily.Text = "Daily";
            this.lblDaily.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numMinutes
            // 
            this.numMinutes.BackColor = System.Drawing.SystemColors.Window;
            this.numMinutes.BannerTextStyle = System.Drawing.FontStyle.Regular;
            this.numMinutes.EditorImage = null;
            this.numMinutes.Id = "4a6a0ace-37ea-4716-856a-7c2164b6c542";
            this.numMinutes.Location = new System.Drawing.Point(274, 113);
            this.numMinutes.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
            this.numMinutes.Name = "numMinutes";
            this.numMinutes.Size = new System.Drawing.Size(41, 21);
            this.numMinutes.TabIndex = 9;
            this.numMinutes.TextEditorWidth = 18;
            this.numMinutes.ValueChanged += new System.EventHandler(this.numMinutes_ValueChanged);
            // 
            // numRetries
            // 
            this.numRetries.BackColor = System.Drawing.SystemColors.Window;
            this.numRetries.BannerTextStyle = System.Drawing.FontStyle.Regular;
            this.numRetries.EditorImage = null;
            this.numRetries.Id = "ee9935ad-0079-409c-bccf-91ef4c7bd92c";
            this.numRetries.Location = new System.Drawing.Point(195, 248);
            this.numRetries.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.numRetries.Name = "numRetries";
            this.numRetries.Size = new System.Drawing.Size(45, 21);
            this.numRetries.TabIndex = 21;
            this.numRetries.TextEditorWidth = 22;
            this.numRetries.ValueChanged += new System.EventHandler(this.numRetries_ValueChanged);
            // 
            // numHours
            // 
            this.numHours.BackColor = System.Drawing.SystemColors.Window;
            this.numHours.BannerTextStyle = System.Drawing.FontStyle.Regular;
            this.numHours.EditorImage = null;
            this.numHours.Id = "ffa2b71d-807f-44bc-a9ef-7c7fb90680a6";
            this.numHours.Location = new System.Drawing.Point(149, 113);
            this.numHours.Maximum = new decimal(new int[] {
            23,
            0,
            0,
            0});
            this.numHours.Name = "numHours";
            this.numHours.Size = new System.Drawing.Size(42, 21);
            this.numHours.TabIndex = 8;
            this.numHours.TextEditorWidth = 19;
            this.numHours.ValueChanged += new System.EventHandler(this.numHours_ValueChanged);
            // 
            // chBoxSaturday
            // 
            this.chBoxSaturday.Id = "fe866cc5-6719-4002-bb90-9d8faa36a652";
            this.chBoxSaturday.Location = new System.Drawing.Point(294, 151);
            this.chBoxSaturday.Name = "chBoxSaturday";
            this.chBoxSaturday.Size = new System.Drawing.Size(85, 18);
            this.chBoxSaturday.TabIndex = 17;
            this.chBoxSaturday.Text = "Saturday";
            this.chBoxSaturday.CheckedChanged += new System.EventHandler(this.chBoxSaturday_CheckedChanged);
            // 
            // chBoxFriday
            // 
            this.chBoxFriday.Id = "6788a709-82e9-4ff8-a002-45293d074985";
            this.chBoxFriday.Location = new System.Drawing.Point(195, 187);
            this.chBoxFriday.Name = "chBoxFriday";
            this.chBoxFriday.Size = new System.Drawing.Size(85, 18);
            this.chBoxFriday.TabIndex = 16;
            this.chBoxFriday.Text = "Friday";
            this.chBoxFriday.CheckedChanged += new System.EventHandler(this.chBoxFriday_CheckedChanged);
            // 
            // chBoxThursday
            // 
            this.chBoxThursday.Id = "b15d62c6-88ca-42a1-a585-14ef79d8092b";
            this.chBoxThursday.Location = new System.Drawing.Point(195, 169);
            this.chBoxThursday.Name = "chBoxThursday";
            this.chBoxThursday.Size = new System.Drawing.Size(85, 18);
            this.chBoxThursday.TabIndex = 15;
            this.chBoxThursday.Text = "Thursday";
            this.chBoxThursday.CheckedChanged += new System.EventHandler(this.chBoxThursday_CheckedChanged);
            // 
            // chBoxWednesday
            // 
            this.chBoxWednesday.Id = "f8a6fdad-58be-4642-bba9-fd756df164a8";
            this.chBoxWednesday.Location = new System.Drawing.Point(195, 151);
            this.chBoxWednesday.Name = "chBoxWednesday";
            this.chBoxWednesday.Size = new System.Drawing.Size(85, 18);
            this.chBoxWednesday.TabIndex = 14;
            this.chBoxWednesday.Text = "Wednesday";
            this.chBoxWednesday.CheckedChanged += new System.EventHandler(this.chBoxWednesday_CheckedChanged);
            // 
            // chBoxTuesday
            // 
            this.chBoxTuesday.Id = "d77d5658-073c-47bd-a567-90733d36ac22";
            this.chBoxTuesday.Location = new System.Drawing.Point(106, 187);
            this.chBoxTuesday.Name = "chBoxTuesday";
            this.chBoxTuesday.Size = new System.Drawing.Size(85, 18);
            this.chBoxTuesday.TabIndex = 13;
            this.chBoxTuesday.Text = "Tuesday";
            this.chBoxTuesday.CheckedChanged += new System.EventHandler(this.chBoxTuesday_CheckedChanged);
            // 
            // chBoxMonday
            // 
            this.chBoxMonday.Id = "67f8a573-d8ee-44aa-9681-ef1594f04ae0";
            this.chBoxMonday.Location = new System.Drawing.Point(106, 169);
            this.chBoxMonday.Name = "chBoxMonday";
            this.chBoxMonday.Size = new System.Drawing.Size(85, 18);
            this.chBoxMonday.TabIndex = 12;
            this.chBoxMonday.Text = "Monday";
            this.chBoxMonday.CheckedChanged += new System.EventHandler(this.chBoxMonday_CheckedChanged);
            // 
            // chBoxSunday
            // 
            this.chBoxSunday.Id = "a9edbd65-9d6b-46cf-9c5d-3fe1f513e178";
            this.chBoxSunday.Location = new System.Drawing.Point(106, 151);
            this.chBoxSunday.Name = "chBoxSunday";
            this.chBoxSunday.Size = new System.Drawing.Size(85, 18);
            this.chBoxSunday.TabIndex = 11;
            this.chBoxSunday.Text = "Sunday";
            this.chBoxSunday.CheckedChanged += new System.EventHandler(this.chBoxSunday_CheckedChanged);
            // 
            // stopTimePicker
            // 
            this.stopTimePicker.CalendarDropDownVisible = false;
            this.stopTimePicker.Format = Elegant.Ui.DateTimePickerFormat.ShortTime;
            this.stopTimePicker.Id = "cddb3e88-ec3f-4208-8e3d-558a040dc7a6";
            this.stopTimePicker.Location = new System.Drawing.Point(195, 216);
            this.stopTimePicker.Name = "stopTimePicker";
            this.stopTimePicker.Size = new System.Drawing.Size(90, 21);
            this.stopTimePicker.TabIndex = 19;
            this.stopTimePicker.TextEditorWidth = 67;
            this.stopTimePicker.UpDownButtonsVisible = true;
            this.stopTimePicker.ValueChanged += new System.EventHandler(this.stopTimePicker_ValueChanged);
            // 
            // datePicker
            // 
            this.datePicker.Id = "247535b2-8cb5-49a4-9866-1176aab16b85";
            this.datePicker.Location = new System.Drawing.Point(149, 80);
            this.datePicker.Name = "datePicker";
            this.datePicker.Size = new System.Drawing.Size(186, 21);
            this.datePicker.TabIndex = 4;
            this.datePicker.TextEditorWidth = 163;
            this.datePicker.ValueChanged += new System.EventHandler(this.datePicker_ValueChanged);
            // 
            // startTimePicker
            // 
            this.startTimePicker.CalendarDropDownVisible = false;
            this.startTimePicker.Format = Elegant.Ui.DateTimePickerFormat.ShortTime;
            this.startTimePicker.Id = "940be151-2e3a-49c8-9c60-7b23f923586d";
            this.startTimePicker.Location = new System.Drawing.Point(195, 52);
            this.startTimePicker.Name = "startTimePicker";
            this.startTimePicker.Size = new System.Drawing.Size(90, 21);
            this.startTimePicker.TabIndex = 4;
            this.startTimePicker.TextEditorWidth = 67;
            this.startTimePicker.UpDownButtonsVisible = true;
            this.startTimePicker.ValueChanged += new System.EventHandler(this.startTimePicker_ValueChanged);
            // 
            // chBoxTurnOffComputer
            // 
            this.chBoxTurnOffComputer.Enabled = false;
            this.chBoxTurnOffComputer.Id = "a0a7e73a-08ef-414e-83f6-a14c19366cad";
            this.chBoxTurnOffComputer.Location = new System.Drawing.Point(13, 292);
            this.chBoxTurnOffComputer.Name = "chBoxTurnOffComputer";
            this.chBoxTurnOffComputer.Size = new System.Drawing.Size(380, 23);
            this.chBoxTurnOffComputer.TabIndex = 23;
            this.chBoxTurnOffComputer.Text = "Turn off computer when done";
            this.chBoxTurnOffComputer.CheckedChanged += new System.EventHandler(this.chBoxTurnOffComputer_CheckedChanged);
            // 
            // chBoxRetries
            // 
            this.chBoxRetries.Enabled = false;
            this.chBoxRetries.Id = "cb130b25-f69f-4b70-b441-09819f259265";
            this.chBoxRetries.Location = new System.Drawing.Point(13, 246);
            this.chBoxRetries.Name = "chBoxRetries";
            this.chBoxRetries.Size = new System.Drawing.Size(190, 23);
            this.chBoxRetries.TabIndex = 20;
            this.chBoxRetries.Text = "Number of retries for each file:";
            this.chBoxRetries.CheckedChanged += new System.EventHandler(this.chBoxRetries_CheckedChanged);
            // 
            // chBoxExitProgram
            // 
            this.chBoxExitProgram.Enabled = false;
            this.chBoxExitProgram.Id = "3c110342-881c-40c2-8ee7-9a90f1c038ac";
            this.chBoxExitProgram.Location = new System.Drawing.Point(13, 269);
            this.chBoxExitProgram.Name = "chBoxExitProgram";
            this.chBoxExitProgram.Size = new System.Drawing.Size(380, 23);
            this.chBoxExitProgram.TabIndex = 22;
            this.chBoxExitProgram.Text = "Exit the program when done";
            this.chBoxExitProgram.CheckedChanged += new System.EventHandler(this.chBoxExitProgram_CheckedChanged);
            // 
            // chBoxStopAt
            // 
            this.chBoxStopAt.Id = "14709def-d5fd-4d67-9637-f6fca67124dc";
            this.chBoxStopAt.Location = new System.Drawing.Point(13, 214);
            this.chBoxStopAt.Name = "chBoxStopAt";
            this.chBoxStopAt.Size = new System.Drawing.Size(175, 23);
            this.chBoxStopAt.TabIndex = 18;
            this.chBoxStopAt.Text = "Stop download at";
            this.chBoxStopAt.CheckedChanged += new System.EventHandler(this.chBoxStopAt_CheckedChanged);
            // 
            // chBoxStartAgain
            // 
            this.chBoxStartAgain.Id = "791d6ee5-8951-4930-8544-3183d6d9f754";
            this.chBoxStartAgain.Location = new System.Drawing.Point(13, 111);
            this.chBoxStartAgain.Name = "chBoxStartAgain";
            this.chBoxStartAgain.Size = new System.Drawing.Size(107, 23);
            this.chBoxStartAgain.TabIndex = 7;
            this.chBoxStartAgain.Text = "Start again every";
            this.chBoxStartAgain.CheckedChanged += new System.EventHandler(this.chBoxStartAgain_CheckedChanged);
            // 
            // chBoxStartAt
            // 
            this.chBoxStartAt.Id = "2aef1d20-0bb1-4c3e-adc5-8b97d246e96a";
            this.chBoxStartAt.Location = new System.Drawing.Point(13, 50);
            this.chBoxStartAt.Name = "chBoxStartAt";
            this.chBoxStartAt.Size = new System.Drawing.Size(175, 23);
            this.chBoxStartAt.TabIndex = 3;
            this.chBoxStartAt.Text = "Start download at";
            this.chBoxStartAt.CheckedChanged += new System.EventHandler(this.chBoxStartAt_CheckedChanged);
            // 
            // chBoxOnStartup
            // 
            this.chBoxOnStartup.Id = "229a0de6-8206-40a8-ad44-51cb980c36d4";
            this.chBoxOnStartup.Location = new System.Drawing.Point(13, 27);
            this.chBoxOnStartup.Name = "chBoxOnStartup";
            this.chBoxOnStartup.Size = new System.Drawing.Size(380, 23);
            this.chBoxOnStartup.TabIndex = 2;
            this.chBoxOnStartup.Text = "Start download on program startup";
            this.chBoxOnStartup.CheckedChanged += new System.EventHandler(this.chBoxOnStartup_CheckedChanged);
            // 
            // rbtnPeriodicSync
            // 
            this.rbtnPeriodicSync.Id = "5d7c09ad-0e4d-4f05-b219-85bfedf738e3";
            this.rbtnPeriodicSync.Location = new System.Drawing.Point(218, 4);
            this.rbtnPeriodicSync.Name = "rbtnPeriodicSync";
            this.rbtnPeriodicSync.RadioGroupName = "OnTimeOrPeriodic";
            this.rbtnPeriodicSync.Size = new System.Drawing.Size(175, 23);
            this.rbtnPeriodicSync.TabIndex = 1;
            this.rbtnPeriodicSync.Text = "Periodic synchronization";
            this.rbtnPeriodicSync.StateChanged += new Elegant.Ui.ControlStateChangedEventHandler(this.rbtnPeriodicSync_StateChanged);
            // 
            // rbtnOnceOn
            // 
            this.rbtnOnceOn.Id = "04766bf8-ddea-4d12-8841-a0f2c98d9dc5";
            this.rbtnOnceOn.Location = new System.Drawing.Point(13, 80);
            this.rbtnOnceOn.Name = "rbtnOnceOn";
            this.rbtnOnceOn.RadioGroupName = "OnceOrDaily";
            this.rbtnOnceOn.Size = new System.Drawing.Size(107, 23);
            this.rbtnOnceOn.TabIndex = 5;
            this.rbtnOnceOn.Text = "Once on";
            this.rbtnOnceOn.StateChanged += new Elegant.Ui.ControlStateChangedEventHandler(this.rbtnOnceOn_StateChanged);
            // 
            // rbtnOneTime
            // 
            this.rbtnOneTime.Id = "e3e808ee-12bc-4b82-9e44-4c7ea24185e9";
            this.rbtnOneTime.Location = new System.Drawing.Point(13, 4);
            this.rbtnOneTime.Name = "rbtnOneTime";
            this.rbtnOneTime.RadioGroupName = "OnTimeOrPeriodic";
            this.rbtnOneTime.Size = new System.Drawing.Size(175, 23);
            this.rbtnOneTime.TabIndex = 0;
            this.rbtnOneTime.Text = "One-time downloading";
            this.rbtnOneTime.StateChanged += new Elegant.Ui.ControlStateChangedEventHandler(this.rbtnOneTime_StateChanged);
            // 
            // tabFiles
            // 
            this.tabFiles.Controls.Add(this.panelQueue);
            this.tabFiles.Location = new System.Drawing.Point(4, 22);
            this.tabFiles.Name = "tabFiles";
            this.tabFiles.Padding = new System.Windows.Forms.Padding(3);
            this.tabFiles.Size = new System.Drawing.Size(412, 333);
            this.tabFiles.TabIndex = 1;
            this.tabFiles.Text = "Files in the Queue";
            this.tabFiles.UseVisualStyleBackColor = true;
            // 
            // panelQueue
            // 
            this.panelQueue.Controls.Add(this.btnDelete);
            this.panelQueue.Controls.Add(this.btnDown);
            this.panelQueue.Controls.Add(this.btnUp);
            this.panelQueue.Controls.Add(this.label2);
            this.panelQueue.Controls.Add(this.label1);
            this.panelQueue.Controls.Add(this.numSimlFiles);
            this.panelQueue.Controls.Add(this.lvwQueueFiles);
            this.panelQueue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelQueue.Id = "d3d48fe3-7141-4ee6-b52e-8a3a72e0e7ab";
            this.panelQueue.Location = new System.Drawing.Point(3, 3);
            this.panelQueue.Name = "panelQueue";
            this.panelQueue.Size = new System.Drawing.Size(406, 327);
            this.panelQueue.TabIndex = 0;
            // 
            // btnDelete
            // 
            this.btnDelete.Id = "b8b68c7f-fc5a-4e18-af24-de5e46e0558d";
            this.btnDelete.Location = new System.Drawing.Point(174, 294);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(75, 23);
            this.btnDelete.TabIndex = 3;
            this.btnDelete.Text = "Delete";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnDown
            // 
            this.btnDown.Enabled = false;
            this.btnDown.Id = "25f076df-fbca-4173-9dc4-0105d7bb7c51";
            this.btnDown.Location = new System.Drawing.Point(88, 294);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(75, 23);
            this.btnDown.TabIndex = 3;
            this.btnDown.Text = "Down";
            // 
            // btnUp
            // 
            this.btnUp.Enabled = false;
            this.btnUp.Id = "5a6c879b-0010-4c09-b5c9-4a6038ec7151";
            this.btnUp.Location = new System.Drawing.Point(4, 294);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(75, 23);
            this.btnUp.TabIndex = 3;
            this.btnUp.Text = "Up";
            // 
            // label2
            // 
            this.label2.Id = "cbf205d7-0257-45c2-879f-23f4af461385";
            this.label2.Location = new System.Drawing.Point(155, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(248, 21);
            this.label2.TabIndex = 2;
            this.label2.Text = " files at the same time";
            this.label2.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.Id = "e0c356e0-ee4e-4056-85f7-dc6449fef077";
            this.label1.Location = new System.Drawing.Point(3, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(85, 21);
            this.label1.TabIndex = 2;
            this.label1.Text = "Download";
            this.label1.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // numSimlFiles
            // 
            this.numSimlFiles.BackColor = System.Drawing.SystemColors.Window;
            this.numSimlFiles.BannerTextStyle = System.Drawing.FontStyle.Regular;
            this.numSimlFiles.EditorImage = null;
            this.numSimlFiles.Id = "16ecc6e8-42a3-4338-b51f-d0d6c0bd48d3";
            this.numSimlFiles.Location = new System.Drawing.Point(103, 9);
            this.numSimlFiles.Name = "numSimlFiles";
            this.numSimlFiles.Size = new System.Drawing.Size(39, 21);
            this.numSimlFiles.TabIndex = 0;
            this.numSimlFiles.TextEditorWidth = 16;
            this.numSimlFiles.ValueChanged += new System.EventHandler(this.numSimlFiles_ValueChanged);
            // 
            // lvwQueueFiles
            // 
            this.lvwQueueFiles.AllowDrop = true;
            this.lvwQueueFiles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.clmName,
            this.clmSize,
            this.clmStatus,
            this.clmTimeLeft});
            this.lvwQueueFiles.FullRowSelect = true;
            this.lvwQueueFiles.GridLines = true;
            this.lvwQueueFiles.Location = new System.Drawing.Point(3, 38);
            this.lvwQueueFiles.MultiSelect = false;
            this.lvwQueueFiles.Name = "lvwQueueFiles";
            this.lvwQueueFiles.Size = new System.Drawing.Size(400, 246);
            this.lvwQueueFiles.TabIndex = 1;
            this.lvwQueueFiles.UseCompatibleStateImageBehavior = false;
            this.lvwQueueFiles.View = System.Windows.Forms.View.Details;
            this.lvwQueueFiles.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvwQueueFiles_MouseDown);
            this.lvwQueueFiles.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.lvwQueueFiles_ItemSelectionChanged);
            // 
            // clmName
            // 
            this.clmName.Text = "File Name";
            this.clmName.Width = 200;
            // 
            // clmSize
            // 
            this.clmSize.Text = "Size";
            // 
            // clmStatus
            // 
            this.clmStatus.Text = "Status";
            // 
            // clmTimeLeft
            // 
            this.clmTimeLeft.Text = "Time Left";
            this.clmTimeLeft.Width = 90;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tabCtrlSchedule);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Id = "c1a34ab5-772e-4e60-90c2-e0188b19f846";
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(422, 361);
            this.panel1.TabIndex = 0;
            this.panel1.Text = "panel1";
            // 
            // QueueSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Name = "QueueSettings";
            this.Size = new System.Drawing.Size(422, 361);
            this.Load += new System.EventHandler(this.QueueSettings_Load);
            this.tabCtrlSchedule.ResumeLayout(false);
            this.tabSchedule.ResumeLayout(false);
            this.panelSchedule.ResumeLayout(false);
            this.panelSchedule.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numMinutes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRetries)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHours)).EndInit();
            this.tabFiles.ResumeLayout(false);
            this.panelQueue.ResumeLayout(false);
            this.panelQueue.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numSimlFiles)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabCtrlSchedule;
        private System.Windows.Forms.TabPage tabSchedule;
        private System.Windows.Forms.TabPage tabFiles;
        private Elegant.Ui.Panel panel1;
        private Elegant.Ui.RadioButton rbtnPeriodicSync;
        private Elegant.Ui.Panel panelQueue;
        private System.Windows.Forms.ListView lvwQueueFiles;
        private Elegant.Ui.RadioButton rbtnOneTime;
        private Elegant.Ui.CheckBox chBoxOnStartup;
        private Elegant.Ui.CheckBox chBoxStartAt;
        private Elegant.Ui.DateTimePicker startTimePicker;
        private Elegant.Ui.RadioButton rbtnOnceOn;
        private Elegant.Ui.CheckBox chBoxSaturday;
        private Elegant.Ui.CheckBox chBoxWednesday;
        private Elegant.Ui.CheckBox chBoxSunday;
        private Elegant.Ui.RadioButton rbtnDaily;
        private Elegant.Ui.CheckBox chBoxFriday;
        private Elegant.Ui.CheckBox chBoxThursday;
        private Elegant.Ui.CheckBox chBoxTuesday;
        private Elegant.Ui.CheckBox chBoxMonday;
        private Elegant.Ui.DateTimePicker stopTimePicker;
        private Elegant.Ui.CheckBox chBoxStopAt;
        private Elegant.Ui.CheckBox chBoxTurnOffComputer;
        private Elegant.Ui.CheckBox chBoxExitProgram;
        private Elegant.Ui.CheckBox chBoxStartAgain;
        private Elegant.Ui.NumericUpDown numHours;
        public Elegant.Ui.Panel panelSchedule;
        private Elegant.Ui.NumericUpDown numMinutes;
        private Elegant.Ui.Label lblMinutes;
        private Elegant.Ui.Label lblDaily;
        private Elegant.Ui.Label lblHours;
        private Elegant.Ui.CheckBox chBoxRetries;
        private Elegant.Ui.NumericUpDown numRetries;
        private Elegant.Ui.DateTimePicker datePicker;
        private System.Windows.Forms.ColumnHeader clmName;
        private System.Windows.Forms.ColumnHeader clmSize;
        private System.Windows.Forms.ColumnHeader clmStatus;
        private System.Windows.Forms.ColumnHeader clmTimeLeft;
        private Elegant.Ui.Label label2;
        private Elegant.Ui.Label label1;
        private Elegant.Ui.NumericUpDown numSimlFiles;
        private Elegant.Ui.Button btnDelete;
        private Elegant.Ui.Button btnDown;
        private Elegant.Ui.Button btnUp;
    }
}
