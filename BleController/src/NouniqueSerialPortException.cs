/*
 * Thrown by ComManager.Init when more than one serial port is found.
 */
using System;

namespace BleController
{
    public class NouniqueSerialPortException : Exception
    {
        public NouniqueSerialPortException()
            : base()
        { }
    }
}
