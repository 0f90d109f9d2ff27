/*
 * Exception without a message, thrown by ComManager.Init when no port exists.
 */
using System;

namespace BleController
{
    public class NoSerialPortException : Exception
    {
        public NoSerialPortException() : base() { }
    }
}
