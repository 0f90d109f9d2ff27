using System;
using System.Linq;
using System.Threading;

using System.IO.Ports;

using BleController.Data;

using Microsoft.Win32;

namespace BleController
{
    /**
     * Manage data transaction with serial port.
     */
    public class ComManager
    {
        /// <summary>
        /// Fixed-size receive buffer; a frame whose total length exceeds this size is never
        /// accepted, and reads never write past it.
        /// </summary>
        protected const int PORT_MAX_RX_BUF_SIZE = 1024;
        protected byte[] mReadBuffer = new byte[PORT_MAX_RX_BUF_SIZE];
        /// <summary>
        /// Number of valid bytes at the start of mReadBuffer; always between 0 and
        /// PORT_MAX_RX_BUF_SIZE.
        /// </summary>
        protected int mReadBufferCnt;

        /// <summary>
        /// Called on the reading thread for each frame that passes the header, length, checksum and
        /// 0x0D tail checks.
        /// </summary>
        internal delegate void OnDataReceivedHandle(DataFrame frame);
        internal OnDataReceivedHandle DataReceiver;

        internal delegate void OnSerialPortClosedHandle();
        internal OnSerialPortClosedHandle SerialPortClosed;

        // the actual serial port to read and write data from.
        protected SerialPort mSerialPort;

        // is assigned when serial port had been closed
        protected bool mSerialPortClosed;

        // this thread is used to poll the serial port for incoming data and signals the event when data is received
        private Thread readingThread;

        /// <summary>
        /// Shared by the reading loop and the DataReceived handler so a pulse can wake the loop's
        /// timed wait.
        /// </summary>
        private object readingLock = new object();

        public ComManager()
        {
            // The handler is registered on the static SystemEvents and is never removed, so the
            // event keeps this instance reachable.
            SystemEvents.PowerModeChanged += new PowerModeChangedEventHandler(SystemEvents_PowerModeChanged);
        }

        /// <summary>
        /// if the host PC were to suspend, we need to close serialport, otherwise the serial port cannot
        /// strood up.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void SystemEvents_PowerModeChanged(object sender, PowerModeChangedEventArgs e)
        {
            if (e.Mode == PowerModes.Suspend)
            {
                CloseSerialPort();
            }
        }

        /// <summary>
        /// Picks the only serial port present; throws when there is none or more than one, and does
        /// nothing if a port is already open.
        /// </summary>
        public void Init()
        {
            if (mSerialPort != null && mSerialPort.IsOpen)
            {
                return;
            }      
          
            string[] devices = SerialPort.GetPortNames();
            if (devices == null || devices.Length == 0)
            {
                throw new NoSerialPortException();
            }
            if (devices.Length > 1)
            {
                throw new NouniqueSerialPortException();
            }

            Init(devices[0]);
        }

        public void Init(string portName)
        {
            if (mSerialPort != null && mSerialPort.IsOpen)
            {
                return;
            }

            // Framing settings here must match the adapter: 57600 baud, 8 data bits, no parity,
            // one stop bit.
            mSerialPort = new SerialPort(portName);
            mSerialPort.BaudRate = 57600;
            mSerialPort.DataBits = 8;
            mSerialPort.Parity = Parity.None;
            mSerialPort.StopBits = StopBits.One;
            mSerialPort.WriteTimeout = 3000;
            mSerialPort.ReadTimeout = 3000;

            //When serial port's buffer is overflowed, the DataReceived event won't be generated.
            mSerialPort.ReadBufferSize = 128;
            mSerialPort.WriteBufferSize = 128;

            // The handler only wakes the reading loop; all reading happens on readingThread.
            mSerialPort.DataReceived += new SerialDataReceivedEventHandler(serialDataReceiver);

            try
            {
                // If Open throws, the reading thread is never started.
                mSerialPort.Open();
                // a loop to detect the incoming data in a separate thread
                readingThread = new Thread(ReadingLoop);
                readingThread.IsBackground = true;
                readingThread.Start();
            }
            catch (System.IO.IOException ex)
            {
                CloseSerialPort();
                throw;
            }
            catch (Exception e)
            {
                throw;
            }
        }

        public string GetName()
        {
            return mSerialPort != null ? mSerialPort.PortName : "NULL";
        }

        public static string[] GetAllPortNames()
        {
            return SerialPort.GetPortNames();
        }

        public bool IsOpen()
        {
            return mSerialPort != null && mSerialPort.IsOpen;
        }

        public void Open()
        {
        }

        public void Close()
        {
            if (IsOpen())
            {
                CloseSerialPort();
            }
        }

        /**
         * Poll serial port's input buffer waiting for incoming data.
         */
        private void ReadingLoop()
        {
            // The loop exits once the port is closed; CloseSerialPort also aborts this thread
            // directly.
            while (mSerialPort.IsOpen)
            {
                lock (readingLock)
                {
                    if (mSerialPort.BytesToRead <= 0)
                    {
                        // Waits up to 20 ms for a pulse from serialDataReceiver, so data is still
                        // polled if an event is missed (Mono never raises it).
                        Monitor.Wait(readingLock, 20);
                    }
                }
                DoReadSerialPort();
                DoExtractFrame();
            }
            Console.WriteLine("QUIT SERIAL READING LOOP");
        }

        internal void WriteFrame(DataFrame frame)
        {
            try
            {
                if (IsOpen())
                {
                    byte[] buffer = frame.ToByte();
                    mSerialPort.Write(buffer, 0, buffer.Length);
                }
                else if (!mSerialPortClosed)
                {
                    // Set once so a write on a closed port calls CloseSerialPort only the first
                    // time.
                    mSerialPortClosed = true;
                    CloseSerialPort();
                }
            }
            catch (Exception ex)
            {
                CloseSerialPort();
            }
        }

        private void serialDataReceiver(object sender, SerialDataReceivedEventArgs e)
        {
            lock (readingLock)
            {
                Monitor.PulseAll(readingLock);
            }
        }

        private void DoReadSerialPort()
        {
            int readLen = 0;
            try
            {
                if (mSerialPort.BytesToRead > 0)
                {
                    // Reads only into the free tail of the buffer; when the buffer is full the
                    // count is zero and nothing is read.
                    readLen = mSerialPort.Read(mReadBuffer, mReadBufferCnt, PORT_MAX_RX_BUF_SIZE - mReadBufferCnt);
                }
                mReadBufferCnt += readLen;
            }
            catch (Exception e)
            {
                CloseSerialPort();
            }
        }

        private void DoExtractFrame()
        {
            int readBufferLen = 0;
            // Keeps extracting while each pass changes the buffer count, so several frames
            // received together are all handled in one call.
            while (readBufferLen != mReadBufferCnt)
            {
                readBufferLen = mReadBufferCnt;
                DataFrame frame = readFrameFromBuffer();
                if (frame != null)
                {
                    // DataReceiver must be assigned before data arrives; it is invoked without a
                    // null check.
                    DataReceiver(frame);
                }
            }
        }

        /**
         * To extract complete DataFrame from read buffer, and remove part that already
         * been processed. So that buffer won't grow all the time.
         */
        private DataFrame readFrameFromBuffer()
        {
            // Frame layout: 55 AA, length low, length high, cmd, params, checksum low, checksum
            // high, 0D. The length field counts cmd through 0D, so total = 4 + length.
            if (mReadBufferCnt < 2)
            {
                return null;
            }

            bool headerAtStart = false;
            if (mReadBuffer[0] == 0x55 && mReadBuffer[1] == 0xAA)
            {
                headerAtStart = true;
            }

            DataFrame ret = null;
            // default, remove 1 byte from the buffer
            int removePos = 1;
            if (headerAtStart)
            {
                if (mReadBufferCnt < 4)
                {
                    return null;
                }

                int frameLen = mReadBuffer[3];
                frameLen = (frameLen << 8) | mReadBuffer[2];
                // total frame length
                int totalFrameLen = 4 + frameLen;
                // A length below 4 cannot hold cmd, checksum and tail; one beyond the buffer can
                // never be completed, so the header is dropped.
                if (frameLen < 4 || totalFrameLen > PORT_MAX_RX_BUF_SIZE)
                {
                    // length can never form a complete frame in the read buffer
                    headerAtStart = false;
                }
                else
                {
                    if (mReadBufferCnt < totalFrameLen)
                    {
                        return null;
                    }

                    // Example: params of 2 bytes give length 6 and total 10; the checksum sits at
                    // offsets 7 and 8 and the 0D at 9.
                    int checkSumPos = totalFrameLen - 3;

                    // calculate check sum
                    int checkSum = (mReadBuffer[checkSumPos + 1] << 8) | mReadBuffer[checkSumPos];
                    int s = 0;
                    // Sums every byte before the checksum, header included, truncated to 16 bits
                    // to match DataFrame.GetSumCheck.
                    int len = totalFrameLen - 3;
                    // start from 55 AA, end with the check sum
                    for (int i = 0; i < len; i++)
                    {
                        s += mReadBuffer[i];
                    }
                    s &= 0xffff;

                    if (mReadBuffer[totalFrameLen - 1] != 0x0d || s != checkSum)
                    {
                        headerAtStart = false;
                    }
                    else
                    {
                        byte cmd = mReadBuffer[4];

                        int dataLen = frameLen - 4;
                        byte[] data = new byte[dataLen];
                        for (int i = 0; i < dataLen; i++)
                        {
                            data[i] = mReadBuffer[i + 5];
                        }
                        DataFrame frame = new DataFrame();
                        frame.Cmd = cmd;
                        frame.Params = data;
                        ret = frame;
                        headerAtStart = false;

                        // Drops the whole frame; the header search below then starts right after
                        // it.
                        removePos = frameLen + 4;
                    }
                }
            }
            else
            {
                Console.WriteLine("buffer was not started by Frame Header");
                for (int i = 0; i < mReadBufferCnt; i++)
                {
                    Console.Write(string.Format("{0:X2} ", mReadBuffer[i]));
                }
                Console.WriteLine();
            }
            if (!headerAtStart)
            {
                //  search from start of buffer, move data if found frame header is not start from 55 AA,
                int frameStartPos = mReadBufferCnt - 1;
                bool found = false;
                for (int i = removePos; i < mReadBufferCnt - 1; ++i)
                {
                    if (mReadBuffer[i] == 0x55 && mReadBuffer[i + 1] == 0xAA)
                    {
                        frameStartPos = i;
                        found = true;
                        break;
                    }
                }
                if (!found && mReadBuffer[frameStartPos] != 0x55)
                {
                    frameStartPos = mReadBufferCnt;
                }
                int j = 0;
                // Shifts the remaining bytes to the buffer start so the next frame always begins
                // at index 0.
                for (int i = frameStartPos; i < mReadBufferCnt; ++i)
                {
                    mReadBuffer[j++] = mReadBuffer[i];
                }
                mReadBufferCnt = j;
            }
            return ret;
        }

        /**
         * Close serial port safely, try to stop reading.
         */
        private void CloseSerialPort()
        {
            try
            {
                if (mSerialPort != null && mSerialPort.IsOpen)
                {
                    Console.WriteLine("close serial port: " + mSerialPort.PortName);
                    // Aborts the reading thread after closing; when called from that thread
                    // itself the abort ends it here.
                    mSerialPort.Close();
                    mSerialPort.DataReceived -= new SerialDataReceivedEventHandler(serialDataReceiver);
                    lock (readingLock)
                    {
                        Monitor.PulseAll(readingLock);
                    }
                    readingThread.Abort();
                }
            }
            catch(Exception e)
            {
            }
        }
    }
}
