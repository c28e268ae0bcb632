// Stand-in for the ScheduleTimer library (namespace Schedule), which no package registry serves.
// It holds only the members that this project calls; the timer really calls each job's delegate
// with the event's time at the scheduled moments.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

namespace Schedule
{
    /// <summary>
    /// Computes next run times for two schedule kinds and fires registered job delegates from a
    /// one-shot System.Threading.Timer. After each tick, ScheduleTimer re-arms the timer for the
    /// earliest NextRunTime after its last check. Under the job-list lock it collects the jobs due
    /// by now. It then invokes them outside the lock, passing each its event time, and hands any
    /// exception a job throws to Error.
    /// </summary>
    public enum EventTimeBase
    {
        BySecond,
        Daily
    }

    public interface IScheduledItem
    {
        /// <summary>
        /// The first event after time, or DateTime.MaxValue when there is none.
        /// </summary>
        DateTime NextRunTime(DateTime time);
    }

    /// <summary>
    /// Every second (at Offset past it), or every day at the time of day Offset.
    /// </summary>
    public class ScheduledTime : IScheduledItem
    {
        private EventTimeBase _Base;
        private TimeSpan _Offset;

        public ScheduledTime(EventTimeBase Base, TimeSpan Offset)
        {
            _Base = Base;
            _Offset = Offset;
        }

        public DateTime NextRunTime(DateTime time)
        {
            DateTime next;
            TimeSpan period;
            if (_Base == EventTimeBase.BySecond)
            {
                period = TimeSpan.FromSeconds(1);
                next = time.AddTicks(-(time.Ticks % period.Ticks) + _Offset.Ticks % period.Ticks);
            }
            else
            {
                period = TimeSpan.FromDays(1);
                next = time.Date + TimeSpan.FromTicks(_Offset.Ticks % period.Ticks);
            }
            return next > time ? next : next + period;
        }
    }

    /// <summary>
    /// Every Interval from StartTime on.
    /// </summary>
    public class SimpleInterval : IScheduledItem
    {
        private DateTime _StartTime;
        private TimeSpan _Interval;

        public SimpleInterval(DateTime StartTime, TimeSpan Interval)
        {
            _StartTime = StartTime;
            _Interval = Interval;
        }

        public DateTime NextRunTime(DateTime time)
        {
            // A zero interval has no next event, so the timer does not spin on it.
            if (_Interval <= TimeSpan.Zero)
                return DateTime.MaxValue;
            if (time < _StartTime)
                return _StartTime;
            return _StartTime + TimeSpan.FromTicks(((time - _StartTime).Ticks / _Interval.Ticks + 1) * _Interval.Ticks);
        }
    }

    public class ExceptionEventArgs : EventArgs
    {
        public ExceptionEventArgs(Exception error)
        {
            Error = error;
        }

        public Exception Error { get; private set; }
    }

    public delegate void ExceptionEventHandler(object sender, ExceptionEventArgs Args);

    public class ScheduleTimer : IDisposable
    {
        private List<KeyValuePair<IScheduledItem, Delegate>> _Jobs = new List<KeyValuePair<IScheduledItem, Delegate>>();
        private Timer _Timer;
        private DateTime _LastTime;

        public event ExceptionEventHandler Error;

        /// <summary>
        /// The job's delegate takes the event's DateTime.
        /// </summary>
        public void AddJob(IScheduledItem item, Delegate job)
        {
            lock (_Jobs)
                _Jobs.Add(new KeyValuePair<IScheduledItem, Delegate>(item, job));
        }

        public void Start()
        {
            lock (_Jobs)
            {
                if (_Timer != null)
                    return;
                _LastTime = DateTime.Now;
                _Timer = new Timer(Tick);
                Arm();
            }
        }

        public void Stop()
        {
            lock (_Jobs)
            {
                if (_Timer != null)
                    _Timer.Dispose();
                _Timer = null;
            }
        }

        public void Dispose()
        {
            Stop();
            lock (_Jobs)
                _Jobs.Clear();
        }

        private void Arm()
        {
            DateTime next = DateTime.MaxValue;
            foreach (KeyValuePair<IScheduledItem, Delegate> job in _Jobs)
            {
                DateTime time = job.Key.NextRunTime(_LastTime);
                if (time < next)
                    next = time;
            }
            if (next != DateTime.MaxValue)
                _Timer.Change((long)Math.Max(0, Math.Ceiling((next - DateTime.Now).TotalMilliseconds)), Timeout.Infinite);
        }

        private void Tick(object state)
        {
            List<KeyValuePair<DateTime, Delegate>> due = new List<KeyValuePair<DateTime, Delegate>>();
            lock (_Jobs)
            {
                if (_Timer == null)
                    return;
                DateTime now = DateTime.Now;
                foreach (KeyValuePair<IScheduledItem, Delegate> job in _Jobs)
                {
                    DateTime time = job.Key.NextRunTime(_LastTime);
                    if (time <= now)
                        due.Add(new KeyValuePair<DateTime, Delegate>(time, job.Value));
                }
                _LastTime = now;
            }
            foreach (KeyValuePair<DateTime, Delegate> job in due)
            {
                try
                {
                    job.Value.DynamicInvoke(job.Key);
                }
                catch (TargetInvocationException e)
                {
                    if (Error != null)
                        Error(this, new ExceptionEventArgs(e.InnerException));
                }
            }
            lock (_Jobs)
            {
                if (_Timer != null)
                    Arm();
            }
        }
    }
}
