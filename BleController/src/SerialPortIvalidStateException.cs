/*
 * Exception that carries the message passed to its constructor.
 */
using System;

namespace BleController
{
    public class SerialPortIvalidStateException : Exception
    {
        public SerialPortIvalidStateException(String msg)
            : base(msg)
        {
        }
    }
}
