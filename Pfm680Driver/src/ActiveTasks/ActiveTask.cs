using System;

namespace Pfm680Driver.ActiveTasks
{
    /// <summary>
    /// Codes are sent and compared as raw byte values, so the numbers must not be renumbered.
    /// </summary>
    public enum ActiveTaskErrorCode
    {
        /// <summary>
        /// 无错误
        /// </summary>
        ERRCODE_OK = 0x00,
        /// <summary>
        /// 锁设备失败
        /// </summary>
        ERRCODE_LOCK_DEVICE_FAILED = 0x01,
        /// <summary>
        /// 释放设备失败
        /// </summary>
        ERRCODE_RELEASE_DEVICE_FAILED = 0x02,
        /// <summary>
        /// 获取信息超时
        /// </summary>
        ERRCODE_TASK_TIMEOUT = 0x03,
        /// <summary>
        /// 下发指令失败
        /// </summary>
        ERRCODE_COMMAND_FAILED = 0x04,
        /// <summary>
        /// 设备已被锁定
        /// </summary>
        ERRCODE_DEVICE_IS_LOCKED = 0x05,
        /// <summary>
        /// 设备未被锁定
        /// </summary>
        ERRCODE_DEVICE_IS_RELEASED = 0x06,
        /// <summary>
        /// 设备未连接
        /// </summary>
        ERRCODE_DEVICE_IS_DISCONNECTED = 0x07,
        /// <summary>
        /// 设备版本太低，不支持该功能
        /// </summary>
        ERRCODE_DEVICE_VERSION_LOW = 0x08
    }

    public delegate void ActiveTaskSuccessHandler<T>(T obj);

    /// <summary>
    /// The error callback also receives the task's object, so callers can tell which request
    /// failed.
    /// </summary>
    public delegate void ActiveTaskErrorHandler<T>(ActiveTaskErrorCode errcode, String message, T obj);
}
