/*
 * Runs a task on a background thread, first after an initial delay and then again every period,
 * checking the clock every 200 ms. The worker holds _threadLock for its whole loop. StopSync sets
 * the stop flag and then waits on that lock until the loop ends. RunNow moves the next due time to
 * now under _nextTimeLock, which the loop also holds while it checks and resets that time. A
 * period of zero runs the task once.
 */
using System;
using System.Threading;

namespace DataSync.Schedule {
    public class ScheduleThread {

        private Thread _thread;
        private Boolean _isStoped;
        private long _delayInMillis, _periodInMillis;
        private IScheduleRunnable _runnable;
        private DateTime _nextRunStartTime;
        private object _threadLock = new object();
        private object _nextTimeLock = new object();

        /// <summary>
        /// The thread is created here but only runs after Start; as a background thread it does not
        /// keep the process alive.
        /// </summary>
        public ScheduleThread(long delayInMillis, long periodInMillis, IScheduleRunnable runnable){
            _thread = new Thread(new ThreadStart(Run));
            _thread.IsBackground = true;
            _delayInMillis = delayInMillis;
            _periodInMillis = periodInMillis;
            _runnable = runnable;
        }

        public void Start () {
            // A call made while the loop is already running is ignored.
            if (_thread.IsAlive) {
                return;
            }
            _thread.Start();
        }

        public void Stop() {
            _isStoped = true;
        }

        public void RunNow() {
            lock (_nextTimeLock) {
                _nextRunStartTime = DateTime.Now;
            }
        }

        public void StopSync() {
            _isStoped = true;
            // The empty lock blocks until Run releases _threadLock, so any task run in progress
            // finishes first.
            lock (_threadLock)
                ;
        }

        private void Run() {
            lock (_threadLock) {
                // The delay counts from when the thread begins running, not from construction.
                _nextRunStartTime = DateTime.Now.AddMilliseconds(this._delayInMillis);
                while (!_isStoped) {
                    bool needRun = false;
                    lock (_nextTimeLock) {

                        DateTime now = DateTime.Now;
                        if (now.CompareTo(_nextRunStartTime) >= 0) {
                            needRun = true;
                        }
                    }
                    if (needRun) {
                        try {
                            if (_runnable != null) {
                                _runnable.Run();
                            }
                        }
                        catch (Exception ex) {
                            Console.WriteLine(ex.Message);
                            Console.WriteLine(ex.StackTrace);
                            Utils.Logger.Log("ScheduleThread", ex.Message);
                            Utils.Logger.Log("ScheduleThread", ex.StackTrace);
                        }
                        lock (_nextTimeLock) {
                            // The period counts from the end of the task. With a period of 1000
                            // and a 300 ms task, runs start about 1300 ms apart.
                            _nextRunStartTime = DateTime.Now.AddMilliseconds(this._periodInMillis);
                        }
                    }
                    if (needRun && _periodInMillis == 0) {
                        Stop();
                    }
                    if (_isStoped) {
                        break;
                    }
                    // Due times are only checked after each sleep, so a run can start up to about
                    // 200 ms late.
                    Thread.Sleep(200);
                }
            }
        }
    }
}
