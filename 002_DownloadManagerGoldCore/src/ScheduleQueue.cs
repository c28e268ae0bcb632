/*
 * Keeps a named, serializable list of scheduled downloads and decides when they run. Start sets
 * the running flag and starts a per-second tick timer; each tick calls UpdateDownloads, which
 * starts waiting items until the simultaneous-file cap is reached. A daily timer fires Start and
 * Stop at set times of day, and a periodic timer calls PreReStart on the items at a fixed
 * hour-and-minute interval. The daily timer is built only by RestartTimers. Stop, the finalizer
 * and saving all tear down the tick and periodic timers and stop every item.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Hosting;
using System.Runtime.Remoting.Contexts;
using System.Windows.Forms;

using Schedule;
using System.Collections.ObjectModel;

namespace DownloadManagerGold.Core
{
    /// <summary>
    /// Saved through GetObjectData and restored through the two-argument constructor. Both use the
    /// same string keys, so renaming a key on one side leaves older saved data unreadable by the
    /// other.
    /// </summary>
    [Serializable()]
    public class ScheduleQueue : ISerializable
    {
        /// <summary>
        /// This timer exists from construction but has no job until Start. StopTickTimer sets it to
        /// null, and StartTickTimer creates a new one when needed.
        /// </summary>
        private Schedule.ScheduleTimer _TickTimer = new Schedule.ScheduleTimer();
        /// <summary>
        /// Stays null until RestartTimers calls StartDailyTimer, so a new or restored queue has no
        /// daily start or stop until then.
        /// </summary>
        private Schedule.ScheduleTimer _DailyTimer;
        /// <summary>
        /// Non-null only while the periodic restart job is scheduled. StartPeriodicSync checks this
        /// field so it never adds a second job.
        /// </summary>
        private Schedule.ScheduleTimer _PeriodicSync;

        private bool m_bPeriodic = false;
        private bool m_bStartOnStartup = false;
        private bool m_bStartAtSpecTime = false;
        private bool m_bStopAtSpecTime = false;
        private bool m_bOnceOn = false;
        private bool m_bRetries = false;
        private bool m_bExitWhenDone = false;
        private bool m_bTurnOffComputer = false;
        private bool m_bStartAgain = false;

        /// <summary>
        /// With every weekday flag true by default, StartDaily treats any day as allowed until a
        /// flag is cleared.
        /// </summary>
        private bool m_bOneTime = true;
        private bool m_bDaily = true;
        private bool m_bSunday = true;
        private bool m_bMonday = true;
        private bool m_bTuesday = true;
        private bool m_bWednesnday = true;
        private bool m_bThursday = true;
        private bool m_bFriday = true;
        private bool m_bSaturday = true;

        /// <summary>
        /// The daily timer reads only the time of day of this value, so the default start job falls
        /// at midnight.
        /// </summary>
        private DateTime m_tStartTime = new DateTime(2010, 1, 1, 0, 0, 0);
        private DateTime m_dStartDate = DateTime.Now;
        private DateTime m_tStopTime = new DateTime(2010, 1, 1, 0, 0, 0);

        /// <summary>
        /// Together with m_nMinutes this sets the periodic interval; the defaults give 2 hours.
        /// </summary>
        private short m_nHoures = 2;
        private short m_nMinutes = 0;
        private short m_nRetries = 10;
        /// <summary>
        /// UpdateDownloads stops starting items once this many are working. The default is 4.
        /// </summary>
        private short m_nSimultanousFiles = 4;

        private string m_sName;
        /// <summary>
        /// These two are fixed at construction or restore, and the class never changes them
        /// afterwards.
        /// </summary>
        private bool m_bOnlyOneTime;
        private bool m_bOnlyPeriodic;
        private bool m_bIsRunning = false;
        /// <summary>
        /// Holds the stored items. Outside callers see them only through the read-only
        /// ScheduledDownloads wrapper.
        /// </summary>
        private List<ScheduledDownload> m_ScheduledDownloads;
        /// <summary>
        /// Set by the setters of values that the timers or StartDaily read. It is cleared only on
        /// restore or through the bIsDirty setter.
        /// </summary>
        private bool m_bIsDirty;

        /// <summary>
        /// Makes an empty, stopped queue. If both only-flags are true, the periodic branch runs
        /// last and wins, giving bOneTime false and bPeriodic true.
        /// </summary>
        public ScheduleQueue(string Name, bool bOnlyOneTime, bool bOnlyPeriodic)
        {
            m_sName = Name;
            m_bOnlyOneTime = bOnlyOneTime;
            m_bOnlyPeriodic = bOnlyPeriodic;
            if (bOnlyOneTime)
            {
                m_bOneTime = true;
                m_bPeriodic = false;
            }
            if (bOnlyPeriodic)
            {
                m_bOneTime = false;
                m_bPeriodic = true;
            }

            m_ScheduledDownloads = new List<ScheduledDownload>();
        }

        // Used from the deserializer...Construct a list of ScheduleDownloads
        public ScheduleQueue(SerializationInfo info, StreamingContext ctxt)
        {
            // A restored queue always starts stopped and not dirty. Field initializers run in this
            // constructor too, so it has a tick timer like a new queue.
            m_bIsRunning = false;

            // The _DailyTimer and _PeriodicSync fields stay null after restore, so no daily job
            // runs until RestartTimers is called.
            m_bOneTime = (bool)info.GetValue("bOneTime", typeof(bool));
            m_bPeriodic = (bool)info.GetValue("bPeriodic", typeof(bool));
            m_bStartOnStartup = (bool)info.GetValue("bStartOnStartup", typeof(bool));
            m_bStartAtSpecTime = (bool)info.GetValue("bStartAtSpecTime", typeof(bool));
            m_bStopAtSpecTime = (bool)info.GetValue("bStopAtSpecTime", typeof(bool));
            // The key differs from the field name. GetObjectData writes the same key, so the two
            // sides must change together.
            m_bOnceOn = (bool)info.GetValue("bOnceAt", typeof(bool));
            m_bDaily = (bool)info.GetValue("bDaily", typeof(bool));
            m_bSunday = (bool)info.GetValue("bSunday", typeof(bool));
            m_bMonday = (bool)info.GetValue("bMonday", typeof(bool));
            m_bTuesday = (bool)info.GetValue("bTuesday", typeof(bool));
            m_bWednesnday = (bool)info.GetValue("bWednesnday", typeof(bool));
            m_bThursday = (bool)info.GetValue("bThursday", typeof(bool));
            m_bFriday = (bool)info.GetValue("bFriday", typeof(bool));
            m_bSaturday = (bool)info.GetValue("bSaturday", typeof(bool));
            m_bRetries = (bool)info.GetValue("bRetries", typeof(bool));
            m_bExitWhenDone = (bool)info.GetValue("bExitWhenDone", typeof(bool));
            m_bTurnOffComputer = (bool)info.GetValue("bTurnOffComputer", typeof(bool));
            m_bStartAgain = (bool)info.GetValue("bStartAgain", typeof(bool));
            m_bOnlyOneTime = (bool)info.GetValue("bOnlyOneTime", typeof(bool));
            m_bOnlyPeriodic = (bool)info.GetValue("bOnlyPeriodic", typeof(bool));

            m_tStartTime = (DateTime)info.GetValue("StartTime", typeof(DateTime));
            m_dStartDate = (DateTime)info.GetValue("StartDate", typeof(DateTime));
            m_tStopTime = (DateTime)info.GetValue("StopTime", typeof(DateTime));

            m_nHoures = (short)info.GetValue("nHoures", typeof(short));
            m_nMinutes = (short)info.GetValue("nMinutes", typeof(short));
            m_nRetries = (short)info.GetValue("nRetries", typeof(short));
            m_nSimultanousFiles = (short)info.GetValue("nSimultanousFiles", typeof(short));

            m_sName = (string)info.GetValue("Name", typeof(string));
            // The saved list was already passed through CleanItUp by GetObjectData, so for a
            // non-periodic queue it holds no removable items.
            m_ScheduledDownloads = (List<ScheduledDownload>)info.GetValue("ScheduledDownloads", typeof(List<ScheduledDownload>));
            m_bIsDirty = false;

        }

        /// <summary>
        /// Finalization stops every item through StopDwonloads and disposes the tick timer. It does
        /// not touch the daily or periodic timers.
        /// </summary>
        ~ScheduleQueue()
        {
            StopTickTimer();
        }

        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            // Saving the queue stops it: the running flag is cleared and its timers are stopped.
            Stop();

            info.AddValue("bOneTime", m_bOneTime);
            info.AddValue("bPeriodic", m_bPeriodic);
            info.AddValue("bStartOnStartup", m_bStartOnStartup);
            info.AddValue("bStartAtSpecTime", m_bStartAtSpecTime);
            info.AddValue("bStopAtSpecTime", m_bStopAtSpecTime);
            // Same key the deserializing constructor reads back into m_bOnceOn.
            info.AddValue("bOnceAt", m_bOnceOn);
            info.AddValue("bDaily", m_bDaily);
            info.AddValue("bSunday", m_bSunday);
            info.AddValue("bMonday", m_bMonday);
            info.AddValue("bTuesday", m_bTuesday);
            info.AddValue("bWednesnday", m_bWednesnday);
            info.AddValue("bThursday", m_bThursday);
            info.AddValue("bFriday", m_bFriday);
            info.AddValue("bSaturday", m_bSaturday);
            info.AddValue("bRetries", m_bRetries);
            info.AddValue("bExitWhenDone", m_bExitWhenDone);
            info.AddValue("bTurnOffComputer", m_bTurnOffComputer);
            info.AddValue("bStartAgain", m_bStartAgain);
            info.AddValue("bOnlyOneTime", m_bOnlyOneTime);
            info.AddValue("bOnlyPeriodic", m_bOnlyPeriodic);

            info.AddValue("StartTime", m_tStartTime);
            info.AddValue("StartDate", m_dStartDate);
            info.AddValue("StopTime", m_tStopTime);

            info.AddValue("nHoures", m_nHoures);
            info.AddValue("nMinutes", m_nMinutes);
            info.AddValue("nRetries", m_nRetries);
            info.AddValue("nSimultanousFiles", m_nSimultanousFiles);

            info.AddValue("Name", m_sName);
            // Runs just before the list is written. For a non-periodic queue it removes removable
            // items from the live list as well as from the saved data.
            CleanItUp();
            info.AddValue("ScheduledDownloads", m_ScheduledDownloads);
        }

        /// <summary>
        /// Read-only. They record whether the queue was created for one-time or periodic use only,
        /// and nothing here updates them.
        /// </summary>
        public bool bOnlyOneTime { get { return m_bOnlyOneTime; } }
        public bool bOnlyPeriodic { get { return m_bOnlyPeriodic; } }

        public bool bOneTime
        {
            get
            {
                return m_bOneTime;
            }
            set
            {
                m_bOneTime = value;
            }
        }

        public bool bPeriodic
        {
            get
            {
                return m_bPeriodic;
            }
            set
            {
                m_bPeriodic = value;
            }
        }

        public bool bStartOnStartup
        {
            get
            {
                return m_bStartOnStartup;
            }
            set
            {
                m_bStartOnStartup = value;
            }
        }

        /// <summary>
        /// Read when the daily timer is built and by StartPeriodicSync. A change takes effect only
        /// after RestartTimers, and the setter marks the queue dirty.
        /// </summary>
        public bool bStartAtSpecTime
        {
            get
            {
                return m_bStartAtSpecTime;
            }
            set
            {
                m_bStartAtSpecTime = value;
                m_bIsDirty = true;
            }
        }

        public bool bStopAtSpecTime
        {
            get
            {
                return m_bStopAtSpecTime;
            }
            set
            {
                m_bStopAtSpecTime = value;
                m_bIsDirty = true;
            }
        }

        public bool bOnceOn
        {
            get
            {
                return m_bOnceOn;
            }
            set
            {
                m_bOnceOn = value;
            }
        }

        public bool bDaily
        {
            get
            {
                return m_bDaily;
            }
            set
            {
                m_bDaily = value;
            }
        }

        public bool bSunday
        {
            get
            {
                return m_bSunday;
            }
            set
            {
                m_bSunday = value;
            }
        }
        public bool bMonday
        {
            get
            {
                return m_bMonday;
            }
            set
            {
                m_bMonday = value;
            }
        }

        public bool bTuesday
        {
            get
            {
                return m_bTuesday;
            }
            set
            {
                m_bTuesday = value;
            }
        }

        public bool bWednesnday
        {
            get
            {
                return m_bWednesnday;
            }
            set
            {
                m_bWednesnday = value;
            }
        }

        public bool bThursday
        {
            get
            {
                return m_bThursday;
            }
            set
            {
                m_bThursday = value;
            }
        }

        public bool bFriday
        {
            get
            {
                return m_bFriday;
            }
            set
            {
                m_bFriday = value;
            }
        }

        public bool bSaturday
        {
            get
            {
                return m_bSaturday;
            }
            set
            {
                m_bSaturday = value;
            }
        }

        public bool bRetries
        {
            get
            {
                return m_bRetries;
            }
            set
            {
                m_bRetries = value;
            }
        }

        public bool bExitWhenDone
        {
            get
            {
                return m_bExitWhenDone;
            }
            set
            {
                m_bExitWhenDone = value;
            }
        }

        public bool bTurnOffComputer
        {
            get
            {
                return m_bTurnOffComputer;
            }
            set
            {
                m_bTurnOffComputer = value;
            }
        }

        public bool bStartAgain
        {
            get
            {
                return m_bStartAgain;
            }
            set
            {
                m_bStartAgain = value;
                m_bIsDirty = true;
            }
        }

        /// <summary>
        /// With nMinutes this sets the periodic interval TimeSpan. For example, 1 hour and 30
        /// minutes gives a 90-minute period. It is read only when the periodic job is created.
        /// </summary>
        public short nHoures
        {
            get
            {
                return m_nHoures;
            }
            set
            {
                m_nHoures = value;
                m_bIsDirty = true;
            }
        }

        public short nMinutes
        {
            get
            {
                return m_nMinutes;
            }
            set
            {
                m_nMinutes = value;
                m_bIsDirty = true;
            }
        }

        public short nRetries
        {
            get
            {
                return m_nRetries;
            }
            set
            {
                m_nRetries = value;
            }
        }

        public short nSimultanousFiles
        {
            get
            {
                return m_nSimultanousFiles;
            }
            set
            {
                m_nSimultanousFiles = value;
            }
        }

        /// <summary>
        /// Only the time of day is used, as the daily start job's time. StartDate supplies the day
        /// checked by the once-on case in StartDaily.
        /// </summary>
        public System.DateTime StartTime
        {
            get
            {
                return m_tStartTime;
            }
            set
            {
                m_tStartTime = value;
                m_bIsDirty = true;
            }
        }

        public System.DateTime StartDate
        {
            get
            {
                return m_dStartDate;
            }
            set
            {
                m_dStartDate = value;
                m_bIsDirty = true;
            }
        }

        public System.DateTime StopTime
        {
            get
            {
                return m_tStopTime;
            }
            set
            {
                m_tStopTime = value;
                m_bIsDirty = true;
            }
        }

        public string Name
        {
            get
            {
                return m_sName;
            }
        }

        public bool bIsRunning
        {
            get
            {
                return m_bIsRunning;
            }
        }

        /// <summary>
        /// Not saved. Setting it to false is the only way, besides restoring, to clear it.
        /// </summary>
        public bool bIsDirty
        {
            get
            {
                return m_bIsDirty;
            }
            set
            {
                m_bIsDirty = value;
            }
        }

        /// <summary>
        /// Each call wraps the live list anew. The wrapper follows later adds and removes, but
        /// callers cannot change the list through it.
        /// </summary>
        public ReadOnlyCollection<ScheduledDownload> ScheduledDownloads
        {
            get
            {
                return m_ScheduledDownloads.AsReadOnly();
            }
        }

        /// <summary>
        /// Signature of the job handler given to AddJob. It takes the event time, which the handler
        /// ignores.
        /// </summary>
        private delegate void TickHandler(DateTime tick);

        private void StartTickTimer()
        {
            // StopTickTimer drops the timer with its tick job, so each start adds the one job anew.
            if (_TickTimer == null) _TickTimer = new Schedule.ScheduleTimer();
            // This subscription is removed in StopTickTimer. Start's running guard keeps a second
            // one from being added.
            _TickTimer.Error += new Schedule.ExceptionEventHandler(_TickTimer_Error);
            // A BySecond job with zero offset drives _TickTimer_Elapsed, and so UpdateDownloads,
            // from this timer.
            _TickTimer.AddJob(new Schedule.ScheduledTime(Schedule.EventTimeBase.BySecond, TimeSpan.Zero), new TickHandler(_TickTimer_Elapsed));
            _TickTimer.Start();
        }

        /// <summary>
        /// Stops the items first, then tears down the timer. Because the field is null-checked,
        /// calling this twice only repeats the item stops.
        /// </summary>
        private void StopTickTimer()
        {
            StopDwonloads();
            if (_TickTimer != null)
            {
                // Removing a new delegate instance works because delegates with the same target
                // and method compare equal.
                _TickTimer.Error -= new Schedule.ExceptionEventHandler(_TickTimer_Error);
                _TickTimer.Stop();
                _TickTimer.Dispose();
                _TickTimer = null;
            }
        }

        private void _TickTimer_Elapsed(DateTime EventTime)
        {
            UpdateDownloads();
        }

        /// <summary>
        /// Walks the exception and its inner exceptions, adding each message and stack trace plus a
        /// dashed separator, and shows the result in a message box.
        /// </summary>
        private void _TickTimer_Error(object sender, ExceptionEventArgs Args)
        {
            string s = "";
            for (Exception e = Args.Error; e != null; e = e.InnerException)
                s += e.Message + "\r\n" + e.StackTrace + "\r\n-----------------------------\r\n";

            MessageBox.Show(s);
        }




        private delegate void DailyHandler(DateTime tick);

        /// <summary>
        /// Returns at once if a daily timer already exists, so RestartTimers stops the old one
        /// first to pick up changed times or flags.
        /// </summary>
        private void StartDailyTimer()
        {
            if (_DailyTimer != null) return;
            else
                _DailyTimer = new Schedule.ScheduleTimer();

            _DailyTimer.Error += new Schedule.ExceptionEventHandler(_DailyTimer_Error);

            // For example, a StartTime of 08:30 and a StopTime of 17:00 give a daily Start check
            // at 08:30 and an unconditional Stop at 17:00.
            if (bStartAtSpecTime)
                _DailyTimer.AddJob(new Schedule.ScheduledTime(Schedule.EventTimeBase.Daily, StartTime.TimeOfDay), new DailyHandler(_DailyTimer_Start));
            if (bStopAtSpecTime)
                _DailyTimer.AddJob(new Schedule.ScheduledTime(Schedule.EventTimeBase.Daily, StopTime.TimeOfDay), new DailyHandler(_DailyTimer_Stop));

            // With neither flag set, the timer is still created and kept but never started. Until
            // StopDailyTimer, later calls return early.
            if (bStartAtSpecTime || bStopAtSpecTime)
                _DailyTimer.Start();
        }

        private void StopDailyTimer()
        {
            if (_DailyTimer == null) return;

            _DailyTimer.Error -= new Schedule.ExceptionEventHandler(_DailyTimer_Error);
            _DailyTimer.Stop();
            _DailyTimer.Dispose();
            _DailyTimer = null;
        }

        /// <summary>
        /// The weekday and date checks in StartDaily decide whether the daily start actually starts
        /// the queue.
        /// </summary>
        private void _DailyTimer_Start(DateTime EventTime)
        {
            StartDaily();
        }

        /// <summary>
        /// Stop does not check the weekday, so the daily stop applies every day.
        /// </summary>
        private void _DailyTimer_Stop(DateTime EventTime)
        {
            Stop();
        }
        private void _DailyTimer_Error(object sender, ExceptionEventArgs Args)
        {
            string s = "";
            for (Exception e = Args.Error; e != null; e = e.InnerException)
                s += e.Message + "\r\n" + e.StackTrace + "\r\n-----------------------------\r\n";

            MessageBox.Show(s);
        }




        private delegate void PeriodicSyncHandler(DateTime tick);

        /// <summary>
        /// Schedules PreReStart every nHoures:nMinutes, starting from now. It runs only for a
        /// periodic, running queue with start-at-time and start-again set.
        /// </summary>
        private void StartPeriodicSync()
        {
            // The check on bIsRunning is why Start sets the running flag before calling this
            // method.
            if (!bPeriodic || !bIsRunning || !bStartAtSpecTime || !bStartAgain)
                return;
            if (_PeriodicSync != null)
                return;
            _PeriodicSync = new Schedule.ScheduleTimer();
            _PeriodicSync.Error += new Schedule.ExceptionEventHandler(_PeriodicSync_Error);
            _PeriodicSync.AddJob(new Schedule.SimpleInterval(DateTime.Now, new TimeSpan(0, nHoures, nMinutes, 0, 0)), new PeriodicSyncHandler(_PeriodicSync_Restart));
            _PeriodicSync.Start();
        }

        private void StopPeriodicSync()
        {
            if (_PeriodicSync == null)
                return;

            _PeriodicSync.Error -= new Schedule.ExceptionEventHandler(_PeriodicSync_Error);
            _PeriodicSync.Stop();
            _PeriodicSync.Dispose();
            _PeriodicSync = null;
        }

        private void _PeriodicSync_Restart(DateTime EventTime)
        {
            PreReStart();
        }

        private void _PeriodicSync_Error(object sender, ExceptionEventArgs Args)
        {
            string s = "";
            for (Exception e = Args.Error; e != null; e = e.InnerException)
                s += e.Message + "\r\n" + e.StackTrace + "\r\n-----------------------------\r\n";

            MessageBox.Show(s);
        }
        /// <summary>
        /// Does nothing for a non-periodic queue; otherwise it calls PreReStart on each item in
        /// list order. Start calls it before running, and the periodic timer calls it on each
        /// interval.
        /// </summary>
        private void PreReStart()
        {
            if (bPeriodic)
            {
                for (int i = 0; i < ScheduledDownloads.Count; i++)
                    ScheduledDownloads[i].PreReStart();
            }
        }

        public void Start()
        {
            // Calling Start again while running does nothing. This keeps a second tick job and a
            // second Error handler off _TickTimer.
            if (m_bIsRunning)
                return;

            // The running flag must be set before StartPeriodicSync, whose guard returns while the
            // queue is not running.
            PreReStart();
            m_bIsRunning = true;
            StartTickTimer();
            StartPeriodicSync();
        }

        /// <summary>
        /// Leaves the daily timer armed, so a scheduled daily start can start the queue again.
        /// </summary>
        public void Stop()
        {
            m_bIsRunning = false;
            StopTickTimer();
            StopPeriodicSync();
        }

        /// <summary>
        /// Re-reads the time-of-day settings into a new daily timer. The periodic job is rebuilt
        /// only while running, because StartPeriodicSync would return otherwise.
        /// </summary>
        public void RestartTimers()
        {
            StopDailyTimer();
            StartDailyTimer();
            if (bIsRunning)
            {
                StopPeriodicSync();
                StartPeriodicSync();
            }
        }

        private void StartDaily()
        {
            bool bShouldStart = false;

            // going to use bShouldStart as bStart for periodic or bStart for Once
            if (bPeriodic || (bOneTime && bDaily))
            {
                DateTime today = DateTime.Now;
                // For example, on a Wednesday with bPeriodic true and bWednesnday false,
                // bShouldStart stays false and the queue is not started.
                switch (today.DayOfWeek)
                {
                    case DayOfWeek.Monday:
                        bShouldStart = bMonday;
                        break;
                    case DayOfWeek.Tuesday:
                        bShouldStart = bTuesday;
                        break;
                    case DayOfWeek.Wednesday:
                        bShouldStart = bWednesnday;
                        break;
                    case DayOfWeek.Thursday:
                        bShouldStart = bThursday;
                        break;
                    case DayOfWeek.Friday:
                        bShouldStart = bFriday;
                        break;
                    case DayOfWeek.Saturday:
                        bShouldStart = bSaturday;
                        break;
                    case DayOfWeek.Sunday:
                        bShouldStart = bSunday;
                        break;
                }
            }
            else if (bOneTime && bOnceOn)
            {
                // Only the date parts are compared, so a StartDate at any time of day matches the
                // whole day. If neither branch applies, nothing starts.
                DateTime today = DateTime.Now;
                bShouldStart = today.Date == StartDate.Date;
            }

            if (bShouldStart )
            {
                Start();
            }
        }

        /// <summary>
        /// Starts waiting items in list order. Items already working count toward the cap. For
        /// example, with a cap of 4, 1 working item and 5 startable items, the first 3 startable
        /// items start.
        /// </summary>
        public void UpdateDownloads()
        {
            if (!m_bIsRunning)
                return;

            int nNumWorking = 0;
            int nNumCanStart = 0;


            for (int i = 0; i < ScheduledDownloads.Count; i++)
            {
                if (ScheduledDownloads[i].IsWorking)
                    ++nNumWorking;
                if (ScheduledDownloads[i].CanStart)
                    ++nNumCanStart;

            }

            // nNumWorking grows with each start, so the loop breaks as soon as the cap is reached.
            for (int i = 0; i < ScheduledDownloads.Count; i++)
            {
                if (nNumWorking >= nSimultanousFiles)
                    break;

                if (ScheduledDownloads[i].CanStart)
                {
                    ScheduledDownloads[i].Start();
                    ++nNumWorking;
                }

            }

        }

        /// <summary>
        /// Stops every item while holding the DownloadManager download-list lock, released when the
        /// using block ends.
        /// </summary>
        private void StopDwonloads()
        {
            using (DownloadManager.Instance.LockDownloadList(false))
            {
                for (int i = 0; i < ScheduledDownloads.Count; i++)
                    ScheduledDownloads[i].Stop();
            }
        }

        public void AddDownload(ResourceLocation rl, string localFile, int segments, bool create_downloader, bool autoStart)
        {

            // The item is added even when no downloader is created. Adding does not mark the queue
            // dirty.
            ScheduledDownload newDownload = new ScheduledDownload(rl, localFile, segments);
            m_ScheduledDownloads.Add(newDownload);

            // When the flag is false, the item has no downloader here. BindToDownloaders can
            // attach one later.
            if (create_downloader)
            {
                newDownload.CreateDownloader(autoStart);

            }
        }

        /// <summary>
        /// The list gets a new ScheduledDownload built from sd, not sd itself, so the caller's
        /// reference is a different object from the stored one.
        /// </summary>
        public void Add(ScheduledDownload sd)
        {
            ScheduledDownload newDownload = new ScheduledDownload(sd);
            m_ScheduledDownloads.Add(newDownload);
        }

        /// <summary>
        /// Drops every item whose CanBeRemoved is true. GetObjectData calls it before saving.
        /// </summary>
        public void CleanItUp()
        {
            // Only does something if not a periodic schedule
            if (bPeriodic)
                return;

            // Count is re-read on each pass, and i-- keeps the index on the item that slid down.
            // For example, in A, B, C with B removable, C moves to index 1 and is checked next.
            for (int i = 0; i < ScheduledDownloads.Count; i++)
            {
                if (ScheduledDownloads[i].CanBeRemoved)
                {
                    m_ScheduledDownloads.RemoveAt(i);
                    i--;
                }
            }
        }

        /// <summary>
        /// Removes only the list entry, without the item's PreDelete step. If sd is not in the
        /// list, nothing changes.
        /// </summary>
        public void RemoveScheduledDownload(ScheduledDownload sd)
        {
            m_ScheduledDownloads.Remove(sd);
        }

        /// <summary>
        /// PreDelete runs on sd first, even if sd is not in the list.
        /// </summary>
        public void DeleteScheduledDownload(ScheduledDownload sd)
        {
            sd.PreDelete();
            m_ScheduledDownloads.Remove(sd);
        }

        /// <summary>
        /// Pairs each item with the first downloader its BindToDownloader accepts. The search
        /// starts where the last match was found, so lists in the same order take one step per
        /// item. Items with no match stay unbound.
        /// </summary>
        public void BindToDownloaders(List<Downloader> downloaders)
        {
            int nCount = 0;
            for (int i = 0; i < m_ScheduledDownloads.Count; i++)
            {
                bool bFound = false;
                // Begins at the last match itself, not the one after, so that downloader is tried
                // again first. With items A, B, C and downloaders a, b, c, A matches at 0, then B
                // at 1, then C at 2.
                for (int j = nCount; j < downloaders.Count; j++)
                {
                    if (m_ScheduledDownloads[i].BindToDownloader(downloaders[j]))
                    {
                        bFound = true;
                        nCount = j;
                        break;
                    }
                }

                // Try the other side
                if (!bFound)
                {
                    // Wraps around to the downloaders before the last match. nCount is left
                    // unchanged when neither pass finds one.
                    for (int j = 0; j < nCount; j++)
                    {
                        if (m_ScheduledDownloads[i].BindToDownloader(downloaders[j]))
                        {
                            bFound = true;
                            nCount = j;
                            break;
                        }
                    }
                }


            }
        }



    }
}
