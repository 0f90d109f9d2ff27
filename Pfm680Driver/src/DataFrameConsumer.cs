/*
 * Drives every device connection from one background worker thread. Each consumer owns a queue of
 * received frames, a queue of active tasks and at most one current task, and it joins a static set
 * when constructed. Producers enqueue a frame or task and then pulse that set so the worker wakes.
 * On each pass the worker advances the current task and takes one frame for every registered
 * consumer. A frame goes first to a task waiting for a reply; otherwise a handler chosen by
 * command and device version builds the reply, and the context sends it. While the device is
 * locked and idle, the worker also sends a periodic device-state command as a heartbeat.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;

namespace Pfm680Driver
{
    /// <summary>
    /// 数据帧处理器
    /// </summary>
    internal class DataFrameConsumer
    {
        /// <summary>
        /// Holds the registered consumers and doubles as the monitor the worker waits on. Every
        /// enqueue pulses it to cut the worker's wait short.
        /// </summary>
        static HashSet<DataFrameConsumer> _consumerSet;
        /// <summary>
        /// Frames arrive from other threads and are drained one per worker pass; access is guarded
        /// by locking the queue object itself.
        /// </summary>
        Queue<Data.DataFrame> _frameQueue = new Queue<Data.DataFrame>() ;

        Queue<ActiveTasks.BaseActiveTask> _activeTaskQueue = new Queue<ActiveTasks.BaseActiveTask>();

        /// <summary>
        /// The task being stepped now. Only the worker thread assigns it, taking the next one from
        /// _activeTaskQueue after the previous one reports finished.
        /// </summary>
        ActiveTasks.BaseActiveTask _targetActiveTask;

        Pfm680Context _context;

        DevData.DevHealthInfo _healthInfo;
        DevData.DevPredictedValues _predictedValues;

        /// <summary>
        /// Runs once before the first consumer exists, so one worker thread serves all consumers.
        /// Because it is a background thread, it does not keep the process alive.
        /// </summary>
        static DataFrameConsumer()
        {
            _consumerSet = new HashSet<DataFrameConsumer>();

            Thread thread = new Thread(Run);
            thread.IsBackground = true;
            thread.Start();


        }

        public DataFrameConsumer(Pfm680Context context)
        {
            _context = context;

            // Registering makes the new consumer visible to the worker from its next snapshot of
            // the set.
            AddDataFrameHandler(this);

        }

        /// <summary>
        /// From the worker's next snapshot on, this consumer is no longer polled; frames and tasks
        /// still queued are not processed.
        /// </summary>
        public void Release()
        {
            RemoveDataFrameHandler(this);
        }

        public void PostDataFrame(Data.DataFrame frame)
        {
            AddDataFrame(frame);
        }

        public DevData.DevHealthInfo HealthInfo 
        {
            get { return _healthInfo; }
            set { _healthInfo = value; }
        }
        public DevData.DevPredictedValues PredictedValues
        {
            get { return _predictedValues; }
            set { _predictedValues = value; }
        }

        private static void AddDataFrameHandler(DataFrameConsumer consumer)
        {
            lock (_consumerSet)
            {
                _consumerSet.Add(consumer);
                Monitor.PulseAll(_consumerSet);
            }
        }

        private static void RemoveDataFrameHandler(DataFrameConsumer consumer)
        {
            lock (_consumerSet)
            {
                _consumerSet.Remove(consumer);
                Monitor.PulseAll(_consumerSet);
            }
        }

        private void AddDataFrame(Data.DataFrame frame)
        {
            try
            {
                Monitor.Enter(_frameQueue);

                _frameQueue.Enqueue(frame);
            }
            finally
            {
                Monitor.Exit(_frameQueue);
            }

            // The pulse is issued under the set's lock, as Monitor requires. It happens after the
            // frame lock is released, so the two locks are not nested here.
            lock (_consumerSet)
            {
                Monitor.PulseAll(_consumerSet);
            }
        }
        private Data.DataFrame GetDataFrame()
        {
            try
            {
                Monitor.Enter(_frameQueue);
                // Returns null rather than throwing on an empty queue; Run treats null as "no
                // frame this pass".
                if (_frameQueue.Count == 0)
                {
                    return null;
                }
                else
                {
                    return _frameQueue.Dequeue();
                }
            }
            finally
            {
                Monitor.Exit(_frameQueue);
            }
        }

        private int DataFrameCount()
        {
            try
            {
                Monitor.Enter(_frameQueue);

                return _frameQueue.Count;
            }
            finally
            {
                Monitor.Exit(_frameQueue);
            }


        }

        private ActiveTasks.BaseActiveTask GetActiveTask()
        {
            lock (_activeTaskQueue)
            {
                if (_activeTaskQueue.Count == 0)
                {
                    return null;
                }
                else
                {
                    return _activeTaskQueue.Dequeue();
                }
            }
           
        }

        private int ActiveTaskCount()
        {
            lock (_activeTaskQueue)
            {
                return _activeTaskQueue.Count();
            }

          
        }

        internal void PostActiveTask(ActiveTasks.BaseActiveTask activeTask)
        {
            lock (_activeTaskQueue)
            {
                _activeTaskQueue.Enqueue(activeTask);
            }
            lock (_consumerSet)
            {
                Monitor.PulseAll(_consumerSet);
            }
        }

        /// <summary>
        /// Counts queued tasks plus one for a task in progress, so 0 means nothing is pending or
        /// running.
        /// </summary>
        internal int GetQueuedTaskCount()
        {
            lock (_activeTaskQueue)
            {
                int targetCount = _targetActiveTask == null ? 0 : 1;
                return _activeTaskQueue.Count() + targetCount;
            }
        }


        private static void Run()
        {
            // One timestamp is shared by all consumers, so a frame or task step on any consumer
            // postpones the heartbeat for every locked device.
            DateTime lastActivityTime = DateTime.Now;
            while (true)
            {
                DataFrameConsumer[] consumers = null;
                lock (_consumerSet)
                {
                    // Iterates over a copy, so consumers can be registered or released during a
                    // pass without altering the collection in use.
                    consumers = _consumerSet.ToArray();
                }

                // hasWork is not reset for each consumer; once any consumer shows work, the scan
                // stops and the wait below is skipped.
                bool hasWork = false;
                foreach (DataFrameConsumer c in consumers)
                {
                    if (c.DataFrameCount() > 0)
                    {
                        hasWork = true;
                    }

                    if (c._targetActiveTask == null && c.ActiveTaskCount() > 0)
                    {
                        hasWork = true;
                    }

                    // A current task that is not waiting for a reply needs another step right
                    // away.
                    if (c._targetActiveTask != null && !c._targetActiveTask.IsWait())
                    {
                        hasWork = true;
                    }

                    if (hasWork)
                    {
                        break;
                    }
                }

                if (!hasWork)
                {
                    lock (_consumerSet)
                    {
                        // Waits at most 100 ms. A pulse sent before Wait starts is not remembered,
                        // so the timeout bounds how long such work can sit. The timeout also keeps
                        // the heartbeat check running on an idle link.
                        Monitor.Wait(_consumerSet, 100);
                    }
                }


                // Every registered consumer gets one step per pass whether or not the scan found
                // work, so a waiting task's Run is still called about every 100 ms.
                foreach (DataFrameConsumer c in consumers)
                {
                    bool taskWaiting = false;
                    if (c._targetActiveTask == null)
                    {
                        c._targetActiveTask = c.GetActiveTask();

                    }

                
                    if (c._targetActiveTask != null)
                    {
                        c._context.RefreshLastReceivedTime();
                        c._targetActiveTask.Run(c._context);
                        lastActivityTime = DateTime.Now;

                        // Read right after Run. The check below also requires a current task, so a
                        // task that finished in this step is not offered a frame.
                        taskWaiting = c._targetActiveTask.IsWait();

                        if (c._targetActiveTask.IsFinished())
                        {
                            c._targetActiveTask = null;
                        }
                    }

                    // At most one frame per consumer per pass, so a burst of frames on one link is
                    // spread over several passes and other consumers keep getting turns.
                    Data.DataFrame frame = c.GetDataFrame();

                    bool frameConsumed = false;
                    if (taskWaiting && frame != null && c._targetActiveTask != null)
                    {
                        // A waiting task may claim the frame; if it returns false, the frame falls
                        // through to normal command handling.
                        frameConsumed = c._targetActiveTask.HandleFrame(frame, c._context);
                    }

                    if (!frameConsumed)
                    {
                        Data.DataFrame responseFrame = null;
                        if (frame != null)
                        {
                            lastActivityTime = DateTime.Now;
                            responseFrame = c.Consume(frame);
                            // The reply is null for commands that take no reply or for frames that
                            // failed to parse; Response is called either way.
                            c._context.Response(responseFrame);


                        }
                        else if (c._context.IsDeviceLocked)
                        {
                            // Heartbeat fires when the device is locked, no frame came this pass,
                            // and more than 5 s have passed since the last activity on any
                            // consumer. It sends an UploadDeviceStateCommand and restarts the
                            // timer. With a 9 s gap, both log lines print before the send.
                            TimeSpan span = DateTime.Now - lastActivityTime;
                            if (span.TotalSeconds > 5)
                            {
                                Console.WriteLine("heartbeat...AT " + DateTime.Now);
                                if ((DateTime.Now - lastActivityTime).TotalSeconds > 8)
                                {
                                    Console.WriteLine("BIG HEART BEAT INTERVAL");
                                }
                                lastActivityTime = DateTime.Now;
                                c._context.Send(new DevCommand.UploadDeviceStateCommand());
                            }
                        }
                    }


                }
            }
        }


        /// <summary>
        /// Returns the reply frame for a received frame, or null when the command takes no reply or
        /// the frame could not be parsed.
        /// </summary>
        private Data.DataFrame Consume(Data.DataFrame frame)
        {
            switch (frame.Cmd)
            {
                case Data.DataFrame.CMD_LOCK_DEVICE:
                case Data.DataFrame.CMD_TEST_CONTROL:
                case Data.DataFrame.CMD_DOWNLOAD_INSPECTION:
                case Data.DataFrame.CMD_SET_INSPECTION:
                case Data.DataFrame.CMD_UPLOAD_INSPECTION_RESULT:
                case Data.DataFrame.CMD_UPLOAD_NO_INSPECTION_RESULT:
                case Data.DataFrame.CMD_DELETE_INSPECTION_RESULT:
                case Data.DataFrame.CMD_DOWNLOAD_PREDICT_ALGORITHM_OPTIONS:
                case Data.DataFrame.CMD_UPLOAD_CALIBRATION_DATA:
                case Data.DataFrame.CMD_ENV_PARAMS_CONTROL:
                case Data.DataFrame.CMD_POP_MESSAGE_BOX:
                case Data.DataFrame.CMD_UPLOAD_ERRORS:
                case Data.DataFrame.CMD_UPLOAD_DEVICE_STATE:
                case Data.DataFrame.CMD_SET_DEVICE_TIME:
                    {
                        //不回复帧
                        return null;
                    }

            }

            Data.DataFrame result = null;
            DevDataHandler.BaseDevDataHandler handler = null;

            switch (frame.Cmd)
            {
                case Data.DataFrame.CMD_UPLOAD_INST_INFO:
                    {
                        handler = new DevDataHandler.InstInfoHandler();
                      
                        break;
                    }
                case Data.DataFrame.CMD_UPLOAD_INST_STATE:
                    {
                        handler = new DevDataHandler.InstStateHandler();
                       
                        break;
                    }
                case Data.DataFrame.CMD_UPLOAD_ZERO_STATE:
                    {
                        handler = new DevDataHandler.ZeroStateHandler();
                        break;
                    }
                case Data.DataFrame.CMD_UPLOAD_FVC_DATA:
                    {
                        if (_context.InternalVersionCode >= 100204)
                        {
                            handler = new DevDataHandlerVer4.FvcDataHandlerVer1024();
                        }
                        else if (_context.InternalVersionCode >= 100202)
                        {
                            handler = new DevDataHandlerVer2.FvcDataHandlerVer1022();
                        }
                        else
                        {
                            handler = new DevDataHandler.FvcDataHandler();
                        }

                        break;
                    }
                case Data.DataFrame.CMD_UPLOAD_FVC_CURVE:
                    {
                        if (_context.InternalVersionCode >= 100204)
                        {
                            handler = new DevDataHandlerVer4.FvcCurveHandlerVer1024();
                           
                        }
                        else
                        {
                            handler = new DevDataHandler.FvcCurveHandler();
                        }

                        break;
                    }
                // CMD_UPLOAD_MVV_VC_CURVE has a single parser, whatever the version.
                case Data.DataFrame.CMD_UPLOAD_MVV_VC_CURVE:
                    {
                        handler = new DevDataHandlerVer5.MvvAndVcCurveHandlerVer1025();
                        
                        break;
                    }
                case Data.DataFrame.CMD_UPLOAD_SCAN_CODE_CONTENT:
                    {
                        handler = new DevDataHandler.ScanCodeContentHandler();
                        break;
                    }
                case Data.DataFrame.CMD_DOWNLOAD_USERINFO:
                    {
                        if (_context.InternalVersionCode >= 100204)
                        {
                            handler = new DevDataHandlerVer4.SetInspectionHandlerVer1024();
                            
                        }
                        else
                        {
                            handler = new DevDataHandler.SetHealthInfoHandler();
                        }

                        break;
                    }
                case Data.DataFrame.CMD_DOWNLOAD_PUSH_AND_PULL_TIMES:
                    {
                        handler = new DevDataHandler.PushAndPullTimesHandler();
                        break;
                    }
                case Data.DataFrame.CMD_DOWNLOAD_PRED_VALUE:
                    {
                        if (_context.InternalVersionCode >= 100204)
                        {
                            handler = new DevDataHandlerVer4.SetPredictedValuesHandlerVer1024();
                            
                        }
                        else
                        {
                            handler = new DevDataHandler.SetPredictedValuesHandler();
                        }

                        break;
                    }
                case Data.DataFrame.CMD_SYNC_TIME:
                    {
                        handler = new DevDataHandler.TimeSyncHandler();
                        break;
                    }
                case Data.DataFrame.CMD_DOWNLOAD_CALIBRATION_RESULT_DATA:
                    {
                        handler = new DevDataHandler.CalibrationDataHandler();
                        break;
                    }
                case Data.DataFrame.CMD_UPLOAD_VC_DATA:
                    {
                        if (_context.InternalVersionCode >= 100204)
                        {
                            handler = new DevDataHandlerVer4.VcDataHandlerVer1024();

                           
                        }
                        else if (_context.InternalVersionCode >= 100202)
                        {
                            handler = new DevDataHandlerVer2.VcDataHandlerVer1022();
                        }
                        else
                        {
                            handler = new DevDataHandler.VcDataHandler();
                        }

                        break;
                    }
                case Data.DataFrame.CMD_UPLOAD_MVV_DATA:
                    {
                        if (_context.InternalVersionCode >= 100204)
                        {
                            handler = new DevDataHandlerVer4.MvvDataHandlerVer1024();
                           
                        }
                        else if (_context.InternalVersionCode >= 100202)
                        {
                            handler = new DevDataHandlerVer2.MvvDataHandlerVer1022();
                        }
                        else
                        {
                            handler = new DevDataHandler.MvvDataHandler();
                        }

                        break;
                    }
                case Data.DataFrame.CMD_UPLOAD_INTIME_CURVE:
                    {
                        handler = new DevDataHandler.IntimeCurveHandler();
                        break;
                    }
                case Data.DataFrame.CMD_DATA_SYNC:
                    {
                        if (_context.InternalVersionCode >= 100204)
                        {
                            handler = new DevDataHandlerVer4.DataSyncHandlerVer1024();

                        }
                        else
                        {
                            handler = new DevDataHandler.DataSyncHandler();
                        }

                        break;
                    }
                default:
                    {
                        // Commands without a dedicated parser still get the generic
                        // acknowledgement built by OtherCommandHandler.
                        handler = new DevDataHandler.OtherCommandHandler(frame.Cmd);
                        break;
                    }
            }

            // A new handler instance is created for each frame, so handler fields never carry over
            // from an earlier frame.
            try
            {
                result = handler.Handle(frame, _context);
            }
            catch (Exception e)
            {
                // Parse failures of the listed kinds, such as reading past the end of a short
                // frame, are logged and answered with no reply; any other exception is rethrown to
                // Run.
                if (!IsMalformedFrameException(e))
                {
                    throw;
                }
                Console.WriteLine("malformed frame, cmd " + frame.Cmd + ": " + e.Message);
                result = null;
            }


            return result;
        }

        /// <summary>
        /// Matches by type, so derived exceptions count too; for example,
        /// ArgumentOutOfRangeException matches through ArgumentException.
        /// </summary>
        private static bool IsMalformedFrameException(Exception e)
        {
            return e is IndexOutOfRangeException
                || e is ArgumentException
                || e is FormatException
                || e is OverflowException
                || e is InvalidOperationException
                || e is NullReferenceException;
        }
    }
}
