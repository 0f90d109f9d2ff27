/*
 * Runs one device request as a state machine: a loop calls Run repeatedly, and each call executes
 * at most one step of not-started, lock device, run task, release device, post task and finished.
 * A step that sends a command sets the wait flag, so later Run calls stop before the switch until
 * HandleFrame passes the matching reply to the lock handler, the release handler or the subclass,
 * and that handler clears the flag. Subclasses do their work in DoRun and DoHandleFrame and leave
 * the run step by calling ReleaseTask. Errors stored with ResponseError reach PostTask just before
 * the state becomes finished.
 */
using System;
using Pfm680Driver.Data;
using Pfm680Driver.DevCommand;

namespace Pfm680Driver.ActiveTasks
{
    /// <summary>
    /// 主动任务基类
    /// 使用状态机模型
    /// </summary>
    abstract class BaseActiveTask
    {
        #region 私有内部变量
        private const int STATE_NOT_START = 0;      //初始状态
        private const int STATE_LOCK_DEVICE = 1;    //锁定设备
        private const int STATE_RUN_TASK = 2;       //执行任务阶段
        private const int STATE_RELEASE_DEVICE = 3; //释放设备
        private const int STATE_POST_TASK = 4;      //任务后
        private const int STATE_FINISHED = 5;       //已完成
        /// <summary>
        /// Run uses a strict greater-than against the time since _lastActiveTime, so 10.0 seconds
        /// without a handled frame still passes and 10.1 seconds times out.
        /// </summary>
        private const int MAX_TASK_TIMEOUT_SECONDS = 10; //最大任务执行时间10秒

        /// <summary>
        /// 当前是否在等待
        /// </summary>
        private bool _wait;
        /// <summary>
        /// 当前的工作状态， 各个状态转主要地方在于进行请求时，通常会使用等待(wait)阻止状态机执行下个步骤
        /// 例如：
        /// 在锁定设备时，当状态为STATE_LOCK_DEVICE：该状态由开始后(STATE_NOT_START)经PreTask处理转入
        /// 并转入STATE_LOCK_DEVICE状态，此时该状态机发起锁定请求 (RequestWait())，等待设备的锁定响应
        /// 当设备响应收到HandleFrame方法中处理 (handleResponseLockDevice) 如果正确则解除等待(ReleaseWait()),并设置状态STATE_RUN_TASK
        /// 此时主会循环从状态机中的Run方法，状态机发现处于STATE_RUN_TASK状态开始真正执行该任务的业务逻辑，任务的业务逻辑从BaseActiveTask的
        /// DoRun方法开始执行
        /// </summary>
        private int _state;
        /// <summary>
        /// 该状态机的错误码
        /// </summary>
        private ActiveTaskErrorCode _errcode;
        /// <summary>
        /// 状态机的错误信息
        /// </summary>

        private string _errorMessage;
        #endregion
        #region 抽象方法
        /// <summary>
        /// 执行任务，状态机状态为STATE_RUN_TASK会执行该方法，由子类实现内部业务逻辑
        /// </summary>
        /// <param name="context">设备上下文</param>
        protected abstract void DoRun(Pfm680Context context);
        /// <summary>
        /// 在该方法处理设备响应
        /// </summary>
        /// <param name="frame"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        protected abstract bool DoHandleFrame(DataFrame frame, Pfm680Context context);
        #endregion
        /// <summary>
        /// 状态机维护最后一次执行被激活的时间
        /// </summary>
        private DateTime _lastActiveTime = DateTime.Now;

        /// <summary>
        /// Set true when this task's own lock request is confirmed and false when its release is
        /// confirmed; it stays false when the lock step was skipped because the context already
        /// showed a lock.
        /// </summary>
        protected bool IsDeviceLocked { get; private set; }

        /// <summary>
        /// 主任务运行循环会调用该方法执行状态机对应的任务
        /// </summary>
        /// <param name="context"></param>
        public void Run(Pfm680Context context)
        {
            //if the device is already disconnected abort the task!
            if (context.DeviceState == Pfm680Context.STATE_DISCONNECTED)
            {
                //直接响应错误，释放设备
                ResponseError(ActiveTaskErrorCode.ERRCODE_DEVICE_IS_DISCONNECTED,
                    "device is disconnected");
                // This runs on every Run call while the device stays disconnected. For a task in
                // the run step, the first call moves it to the release step, where the switch
                // sends a release command and waits. The next call moves it from release straight
                // to post-task and clears the wait, so PostTask receives the disconnect error.
                ReleaseTask(context);
            }
            else
            {
                // The timeout is measured from the last handled frame, from construction or from
                // the last timeout, so a task that waits longer than ten seconds for any reply is
                // ended with a timeout error.
                var secs = (DateTime.Now - _lastActiveTime).TotalSeconds;
                //每次激活维持最长任务执行时间 （MAX_TASK_TIMEOUT_SECONDS）
                if (secs > MAX_TASK_TIMEOUT_SECONDS)
                {
                    ResponseError(ActiveTaskErrorCode.ERRCODE_TASK_TIMEOUT, "active task timeout");
                    ReleaseTask(context);
                    // Resetting the clock means another timeout can fire only ten more seconds
                    // later, while the release and post-task steps carry this error through to
                    // PostTask.
                    _lastActiveTime = DateTime.Now;
                }

            }
            //正在wait 或 任务已经完成则不继续往下执行
            if (_wait || _state == STATE_FINISHED)
                return;
            switch (_state)
            {
                case STATE_NOT_START: /*初始状态*/
                    PreTask(context);  //子类可实现该方法做发出任务请求前的准备工作
                    if (_state == STATE_NOT_START) //如果此时子类没有改变状态， 则设置开始
                        _state = STATE_LOCK_DEVICE;
                    break;
                case STATE_LOCK_DEVICE: /*锁定设备锁 */
                    // The lock is skipped only when the subclass allows it and the context already
                    // reports a lock; otherwise a lock command is sent, and its reply is read by
                    // handleResponseLockDevice.
                    if (IgnoreLockDevice(context) && context.IsDeviceLocked)
                    {
                        _state = STATE_RUN_TASK;
                        break;
                    }
                    RequestWait();   //锁定设备先发起请求锁，等待设备响应
                    Console.WriteLine("try lock device...");
                    context.Send(new LockDeviceCommand(LockDeviceCommand.MODEL_REQUEST_LOCK));
                    break;
                case STATE_RUN_TASK:  /*执行任务*/
                    // DoRun is called on every Run that is not waiting, so a subclass that sends a
                    // request must call RequestWait, and must call ReleaseTask to leave this step.
                    DoRun(context);   
                    break;
                case STATE_RELEASE_DEVICE:
                    if (IgnoreReleaseDevice(context))
                    {
                        _state = STATE_POST_TASK;
                        break;
                    }
                    {
                        // handleResponseReleaseDevice clears this wait and moves to post-task on
                        // success; on failure it records the error, and ReleaseTask also moves to
                        // post-task, so nothing is retried.
                        RequestWait();
                        _state = STATE_RELEASE_DEVICE;
                        Console.WriteLine("try release device");
                        context.Send(new LockDeviceCommand(LockDeviceCommand.MODEL_RELEASE_LOCK));
                    }
                    break;
                case STATE_POST_TASK:
                    // PostTask receives the last error ResponseError stored, or the fields'
                    // default values when none was stored.
                    PostTask(_errcode, _errorMessage, context);
                    _state = STATE_FINISHED;
                    break;
            }
        }

        /// <summary>
        /// Routes a frame by the current state: the lock and release steps use the built-in
        /// handlers, and the run step uses the subclass handler. In any other state nothing is
        /// handled and false is returned. Only a handled frame refreshes the timeout clock, so
        /// unrelated frames do not keep a stalled task alive.
        /// </summary>
        public bool HandleFrame(DataFrame frame, Pfm680Context context)
        {
            var handled = false;
            switch (_state)
            {
                case STATE_LOCK_DEVICE:
                    handled = handleResponseLockDevice(frame, context);
                    break;
                case STATE_RUN_TASK:
                    handled = DoHandleFrame(frame, context);
                    break;
                case STATE_RELEASE_DEVICE:
                    handled = handleResponseReleaseDevice(frame, context);
                    break;
            }
            if(handled)
                _lastActiveTime = DateTime.Now;
            return handled;
        }
        /// <summary>
        /// 任务完成后响应回调
        /// </summary>
        /// <param name="errcode"></param>
        /// <param name="message"></param>
        /// <param name="context"></param>
        protected virtual void PostTask(ActiveTaskErrorCode errcode, string message, Pfm680Context context)
        { }

        /// <summary>
        /// 任务开始前调用，子类可在此做准备工作
        /// </summary>
        /// <param name="context"></param>
        protected virtual void PreTask(Pfm680Context context)
        {
        }

        public virtual bool IsFinished()
        {
            return _state == STATE_FINISHED;
        }
        
        internal bool IsWait()
        {
            return _wait;
        }

        internal virtual bool IgnoreLockDevice(Pfm680Context context)
        {
            return false;
        }
        
        /// <summary>
        /// Returning true goes straight from release to post-task without sending a release
        /// command, leaving both lock flags unchanged.
        /// </summary>
        internal virtual bool IgnoreReleaseDevice(Pfm680Context context)
        {
            return false;
        }

        
        #region helper methods
        protected void RequestWait()
        {
            _wait = true;
        }
        protected void ReleaseWait()
        {
            _wait = false;
        }
        /// <summary>
        /// From not-started, release or post-task, this jumps to post-task; from any other state,
        /// including lock and run, it goes to the release step. The wait is cleared so that the
        /// next Run acts on the new state.
        /// </summary>
        protected void ReleaseTask(Pfm680Context context)
        {
            switch (_state)
            {
                case STATE_NOT_START:
                case STATE_RELEASE_DEVICE:
                case STATE_POST_TASK:
                    _state = STATE_POST_TASK;
                    break;
                default:
                    _state = STATE_RELEASE_DEVICE;
                    break;
            }
            Console.WriteLine("release task:" + this._state);
            ReleaseWait();
        }
        /// <summary>
        /// This only records the error and does not change the state, so callers pair it with
        /// ReleaseTask; a later call overwrites an earlier error.
        /// </summary>
        protected void ResponseError(ActiveTaskErrorCode errorCode, string errorMessage)
        {
            _errcode = errorCode;
            _errorMessage = errorMessage;
        }
        protected bool handleResponseLockDevice(DataFrame frame, Pfm680Context context)
        {
            if (frame.Cmd != DataFrame.CMD_LOCK_DEVICE)
                return false;

            // Success needs a first parameter byte of 1. An empty parameter list or any other
            // value is a failure: ReleaseTask, called from the lock state, then goes to the
            // release step. Any frame with the lock command code returns true, so it refreshes the
            // timeout either way.
            if (frame.Params.Length >= 1 && frame.Params[0] == 1)
            {
                context.IsDeviceLocked = true;
                    _state = STATE_RUN_TASK;
                IsDeviceLocked = true;
                Console.WriteLine("device locked");
                ReleaseWait();
            }
            else
            {
                ResponseError(ActiveTaskErrorCode.ERRCODE_LOCK_DEVICE_FAILED, "lock device failed");
                this.ReleaseTask(context);
            }

            return true;
        }
        /// <summary>
        /// 处理释放设备响应
        /// </summary>
        /// <param name="frame"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        protected bool handleResponseReleaseDevice(DataFrame frame, Pfm680Context context)
        {
            // Release replies share the lock command code, so the current state decides which
            // handler reads them. A first byte of 1 clears both lock flags; any other value
            // records the failure and moves to post-task.
            if (frame.Cmd != DataFrame.CMD_LOCK_DEVICE)
                return false;

            if (frame.Params.Length >= 1 && frame.Params[0] == 1)
            {
                context.IsDeviceLocked = false;

                IsDeviceLocked = false;
                    //总是有个释放设备步骤
                    _state = STATE_POST_TASK;
                //注：Post Task可能会响应处理，而Post Task如果在Wait之前，则产生死锁，因为此时Wait将不会被释放

                Console.WriteLine("device lock released");
                ReleaseWait();
            }
            else
            {
                ResponseError(ActiveTaskErrorCode.ERRCODE_RELEASE_DEVICE_FAILED, "release device failed");
                this.ReleaseTask(context);
            }

            return true;
        }
        #endregion
    }
    
}
