/*
 * Opens a serial link on its own background thread and turns the incoming byte stream into items
 * for DataReceived subscribers: newline-terminated text lines, the bare "> " prompt, and "+IPD"
 * headers paired with their binary payloads. OpenSerialPort starts that thread, which opens the
 * port and then loops. Each pass waits on readingLock for up to 20 ms, appends pending bytes to
 * readBuffer and extracts every complete item, leaving any partial item at the front of the buffer
 * for the next pass. Subscribers therefore run on the reader thread. Failures in reading, writing
 * or a subscriber close the port and raise ConnectionChanged with false.
 */
using System;
using System.IO.Ports;
using System.Text;
using System.Threading;

namespace EspController
{
    public class ComController
    {
        public static string[] GetSerialPorts()
        {
            return SerialPort.GetPortNames();
        }

        protected SerialPort serialPort;
        protected volatile bool readMode;
        /// <summary>
        /// Holds bytes read but not yet extracted, valid from index 0 up to readBufferCount. Its
        /// 4096-byte size bounds the largest line, or +IPD header plus payload, that can be
        /// assembled.
        /// </summary>
        protected byte[] readBuffer = new byte[4096];
        DateTime lastDataReceivedTime = DateTime.Now;
        protected int readBufferCount;
        protected Thread serialPortThread;
        /// <summary>
        /// True while the reader thread is inside DoReadFromSerialPort; CloseSerialPort spins on it
        /// for at most 100 ms so a read pass can finish before the thread is aborted.
        /// </summary>
        protected bool isDataReceiving;
        /// <summary>
        /// The reader loop sleeps on this monitor; SerialDataReceived and CloseSerialPort pulse it
        /// to wake the loop.
        /// </summary>
        private object readingLock = new object();

        /// <summary>
        /// Called on the reader thread with each extracted item. data is null except for +IPD
        /// headers, which carry a copy of their payload. Plain text lines keep their trailing
        /// newline bytes.
        /// </summary>
        public ComDataReceivedHandler DataReceived { get; set; }
        /// <summary>
        /// Raised with true on the reader thread once the port opens, and with false from
        /// CloseSerialPort.
        /// </summary>
        public ConnectionChangedHandler ConnectionChanged { get; set; }


        public bool IsOpen
        {
            get
            {
                return serialPort != null && serialPort.IsOpen;
            }
        }

        /// <summary>
        /// Returns at once because the port is opened on the new thread, so IsOpen stays false
        /// until ConnectionChanged reports true. A call made while the port is open or the reader
        /// thread is still alive does nothing, so at most one reader runs.
        /// </summary>
        public void OpenSerialPort(string portName)
        {
            if (IsOpen)
                return;
            if (serialPortThread != null && serialPortThread.IsAlive)
                return;
            serialPortThread = new Thread(DoOpen);
            serialPortThread.IsBackground = true;
            serialPortThread.Start(portName);
        }

        /// <summary>
        /// Waits briefly for a read pass, stops the reader thread, unhooks the event, closes the
        /// port, reports false and wakes any waiter. Every exception is swallowed. If the port was
        /// never opened, serialPortThread is null, the first step throws, and nothing is closed or
        /// reported.
        /// </summary>
        public void CloseSerialPort()
        {
            try
            {
                SpinWait.SpinUntil(() => !isDataReceiving, 100);
                // Skipped when the reader thread closes after its own error, since aborting the
                // current thread would end it before the port is closed.
                if (serialPortThread != Thread.CurrentThread)
                    serialPortThread.Abort();
                serialPort.DataReceived -= SerialDataReceived;
                serialPort.Close();
                if (ConnectionChanged != null)
                    ConnectionChanged(this, false);
                lock (readingLock)
                    Monitor.PulseAll(readingLock);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Both are set to the current time each time DoExtractData recognises a +IPD header.
        /// </summary>
        public System.DateTime ipdStart = DateTime.Now;
        public System.DateTime ipdEnd = DateTime.Now;
        public void Write(string cmd)
        {
            // The condition is never true, so this always pauses the full 5 ms before each write.
            SpinWait.SpinUntil(() => false, 5);
            try
            {

                serialPort.WriteLine(cmd);
            }
            catch (Exception)
            {
                // A failed or timed-out write (WriteTimeout is 3000 ms) closes the port instead of
                // throwing, so callers learn of it only through ConnectionChanged or IsOpen.
                CloseSerialPort();
            }
        }

        public void Write(byte[] data, int offset, int count)
        {
            // Uses the same fixed 5 ms pause and close-on-failure as the string overload; the
            // exception is also printed.
            SpinWait.SpinUntil(() => false, 5);
            try
            {
                serialPort.Write(data, offset, count);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                CloseSerialPort();
            }
        }

        /// <summary>
        /// Reader thread body. Opens the port at 115200 8N1 and then loops until the port closes.
        /// Each pass waits for at most 20 ms unless bytes are already pending. SerialDataReceived
        /// pulses the lock where the runtime raises it (Mono never does), so arriving data ends the wait early.
        /// </summary>
        private void DoOpen(object portNameObj)
        {
            try
            {
                string portName = portNameObj as string;
                serialPort = new SerialPort(portName);
                serialPort.BaudRate = 115200;
                serialPort.DataBits = 8;
                serialPort.StopBits = System.IO.Ports.StopBits.One;
                serialPort.Parity = System.IO.Ports.Parity.None;
                // A Read or Write that blocks longer than this throws, and the catch below then
                // closes the port. Reads are only issued while bytes are pending.
                serialPort.WriteTimeout = 3000;
                serialPort.ReadTimeout = 3000;

                serialPort.WriteBufferSize = 2048;
                serialPort.ReadBufferSize = 2048;
                serialPort.DataReceived += SerialDataReceived;
                serialPort.Encoding = Encoding.UTF8;
                serialPort.Open();
                if (ConnectionChanged != null)
                    ConnectionChanged(this, true);
                DateTime lastLoopTime = DateTime.Now;
                // Ends once CloseSerialPort has closed the port, including when this thread called
                // it after a read error.
                while (IsOpen)
                {
                    TimeSpan loopSpan = DateTime.Now - lastLoopTime;
                    var waitLoopTime = loopSpan.TotalMilliseconds;
                    // A gap over 800 ms between passes is far longer than the 20 ms wait, so it
                    // points to a slow read or a slow handler.
                    if (waitLoopTime > 800)
                    {
                        Console.WriteLine("COM LOOP WAIT: " + waitLoopTime);
                    }
                    lastLoopTime = DateTime.Now;
                    // BytesToRead is checked under the lock so that data already pending skips the
                    // wait. A pulse sent while nothing is waiting is lost, so the 20 ms timeout
                    // bounds the delay for data that arrives just before Wait.
                    lock (readingLock)
                    {
                        if (serialPort.BytesToRead <= 0)
                        {
                            Monitor.Wait(readingLock, 20);
                        }
                    }
                    // Runs even after a timed-out wait with nothing new. The read loop then reads
                    // nothing, but DoExtractData reparses the held bytes, so a pending +IPD
                    // packet's 3000 ms timeout is still checked.
                    DoReadFromSerialPort(true);
                }
            }
            catch (Exception)
            {
                // Also reached when the port cannot be opened, for example when the name is
                // unknown or the port is busy.
                CloseSerialPort();
            }
        }

        /// <summary>
        /// Raised on a runtime thread. It only wakes the reader loop, so readBuffer is touched only
        /// by the reader thread.
        /// </summary>
        private void SerialDataReceived(object sender, SerialDataReceivedEventArgs args)
        {
            lock (readingLock)
                Monitor.PulseAll(readingLock);
        }

        /// <summary>
        /// Fills the free tail of readBuffer from the port, then extracts items. For example, with
        /// 4000 bytes held and 300 pending, Read is asked for at most 96 and the loop stops at
        /// 4096; the rest waits in the port's buffer until extraction frees space. An exception
        /// here, including one thrown by a DataReceived subscriber, closes the port.
        /// </summary>
        private void DoReadFromSerialPort(bool isPeriod)
        {
            try
            {

                isDataReceiving = true;

                lastDataReceivedTime = DateTime.Now;
                while (serialPort.BytesToRead > 0 && readBufferCount < readBuffer.Length)
                {
                    int read = serialPort.Read(readBuffer, readBufferCount, readBuffer.Length - readBufferCount);
                    readBufferCount += read;
                }
                DoExtractData();
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                CloseSerialPort();
            }
            finally
            {
                isDataReceiving = false;
            }
        }

        /// <summary>
        /// Consumes complete items from the front of readBuffer in order, handing each to
        /// DataReceived, and stops at the first incomplete one. The consumed bytes are then dropped
        /// by shifting the rest down.
        /// </summary>
        private void DoExtractData()
        {
            int offset = 0;
            while (offset < readBufferCount)
            {
                bool isPlusIPD = false;
                string line = null;
                byte[] readBytes = null;
                // Diagnostic only: a '>' not followed by a space is logged, then treated as
                // ordinary line text below.
                if (offset + 1 <= readBufferCount)
                {
                    if (readBuffer[offset] == (byte)'>')
                    {
                        if (offset + 2 > readBufferCount || readBuffer[offset + 1] != (byte)' ')
                        {
                            Console.WriteLine("WITH>>>>>>>>>>>>>>>>ERROR...");
                        }
                    }
                }

                // The prompt is delivered as its own item as soon as both bytes are here, without
                // waiting for a newline.
                if (offset + 2 <= readBufferCount && readBuffer[offset] == (byte)'>' && readBuffer[offset + 1] == (byte)' ')
                {
                    offset += 2;
                    line = "> ";
                    if (DataReceived != null)
                        DataReceived(this, line, readBytes);
                    continue;
                }

                // Requires five bytes before matching so that IsPlusIPD stays inside the valid
                // data. A shorter prefix goes to line handling, where it waits for a newline.
                if (offset + "+IPD,".Length <= readBufferCount && IsPlusIPD(readBuffer, offset))
                {
                    if (!isPlusIPD)
                    {
                        ipdStart = DateTime.Now;
                    }
                    ipdEnd = DateTime.Now;
                    isPlusIPD = true;
                    plusIPDPkgCnt++;
                }
                // The flag and time survive between passes, so the 3000 ms limit runs from when a
                // header was first seen, even across several reads. They are cleared only when an
                // item goes through line handling below, so consecutive packets with no line
                // between them keep the first packet's time.
                if (!plusIpdReceived)
                {
                    if (isPlusIPD)
                    {
                        plusIpdReceived = true;
                        plusIpdReceivedTime = DateTime.Now;
                    }

                }
                bool isPlusIPDExtracted = false;
                if (isPlusIPD)
                {
                    const int TIMEOUT_PLUS_IPD = 3000;// 3sec
                    // Compares the whole elapsed time since the header was first seen.
                    if ((DateTime.Now - plusIpdReceivedTime).TotalMilliseconds < TIMEOUT_PLUS_IPD)
                    {

                        int commaCount1 = 0;
                        int lengthTextStart = 0;
                        int lengthTextEnd = 0;
                        int dataOffsetStart = 0;
                        // Expected header layout is "+IPD,<a>,<b>,<len>:". For example,
                        // "+IPD,0,5,12:" puts lengthTextStart after the 2nd comma and
                        // lengthTextEnd on the 3rd, so the length text is "5". The comma
                        // count sets which field is parsed as the length.
                        for (int i = offset; i < readBufferCount; i++)
                        {
                            if (readBuffer[i] == (byte)',')
                            {
                                commaCount1++;
                                if (commaCount1 == 2)
                                {
                                    lengthTextStart = i + 1;
                                }
                                else if (commaCount1 == 3)
                                {
                                    lengthTextEnd = i;
                                }
                            }
                            if (readBuffer[i] == (byte)':')
                            {
                                line = Encoding.UTF8.GetString(readBuffer, offset, i - offset + 1);
                                dataOffsetStart = i + 1;
                                break;
                            }
                        }
                        // No ':' yet means the header is incomplete, so extraction stops and the
                        // header is kept for the next pass.
                        if (line == null)
                        {
                            Console.WriteLine("+IPD ERROR");
                            break;
                        }
                        int dataLength = 0;
                        bool isLengthValid = true;
                        // With fewer than three commas, for example "+IPD,0,12:", lengthTextEnd
                        // stays 0, so dataLength stays 0 and the header is delivered with an empty
                        // payload.
                        if (lengthTextStart != 0 && lengthTextEnd != 0)
                        {
                            // The upper bound keeps header plus payload within readBuffer, since a
                            // larger packet could never be completed. For example, with a 12-byte
                            // header the payload may be at most 4084 bytes.
                            isLengthValid = int.TryParse(Encoding.UTF8.GetString(readBuffer, lengthTextStart, lengthTextEnd - lengthTextStart), out dataLength)
                                && dataLength >= 0
                                && dataLength <= readBuffer.Length - (dataOffsetStart - offset);
                        }
                        // A bad length is only logged. The header then goes through line handling
                        // below and is emitted with a '-' prefix once a newline arrives.
                        if (!isLengthValid)
                        {
                            Console.WriteLine("+IPD LENGTH ERROR");
                        }
                        else
                        {
                            // If the payload is not fully buffered, extraction stops and retries
                            // on later passes until the 3000 ms run out. For example, a header
                            // ending at index 12 with length 100 needs a readBufferCount of at
                            // least 112.
                            if (dataOffsetStart + dataLength > readBufferCount)
                            {
                                Console.WriteLine("+IPD WAIT...");
                                Console.WriteLine("ipd cnt: " + plusIPDPkgCnt);
                                break;
                            }

                            // Copied out because readBuffer is shifted at the end of this method.
                            // The subscriber receives the header text up to ':' together with this
                            // copy.
                            readBytes = new byte[dataLength];
                            for (int i = 0; i < dataLength; i++)
                            {
                                readBytes[i] = readBuffer[dataOffsetStart + i];
                            }
                            offset = dataOffsetStart + dataLength;
                            isPlusIPDExtracted = true;
                        }
                    }

                }
                // Handles plain lines and any +IPD header that was not extracted, whether after a
                // timeout or a bad length, and resets the +IPD timer.
                if (!isPlusIPDExtracted)
                {
                    if (isPlusIPD)
                    {
                        Console.WriteLine("PLUS IPD TIMEOUT");
                    }
                    plusIPDPkgCnt = 0;
                    plusIpdReceived = false;
                    int lineStartOffset = -1;
                    for (int i = offset; i < readBufferCount; i++)
                    {
                        if (readBuffer[i] == (byte)'\n')
                        {
                            lineStartOffset = i + 1;
                            break;
                        }
                    }
                    // A full buffer with no newline can never complete, so it is taken as one line.
                    if (lineStartOffset == -1 && offset == 0 && readBufferCount == readBuffer.Length)
                    {
                        lineStartOffset = readBufferCount;
                    }
                    if (lineStartOffset == -1)
                    {
                        Console.WriteLine("LINE WAIT...");
                        break;
                    }
                    // The slice includes the newline, so "OK\r\n" is delivered as is; subscribers
                    // compare with StartsWith or trim.
                    line = Encoding.UTF8.GetString(readBuffer, offset, lineStartOffset - offset);
                    if (isPlusIPD)
                    {
                        // Marks a header that was not extracted, so it no longer starts with
                        // "+IPD,".
                        line = "-" + line;
                    }
                    offset = lineStartOffset;
                }

                if (DataReceived != null && line != null)
                {
                    DataReceived(this, line, readBytes);
                }
            }
            // Moves the unconsumed bytes to index 0. For example, with 100 bytes held and 60
            // consumed, bytes 60..99 become 0..39 and readBufferCount becomes 40. This also runs
            // after a break for an incomplete item.
            if (offset > 0)
            {
                // shift buffer
                for (int i = offset; i < readBufferCount; i++)
                {
                    readBuffer[i - offset] = readBuffer[i];
                }
                readBufferCount -= offset;
            }
        }
        System.DateTime plusIpdReceivedTime;
        Boolean plusIpdReceived = false;
        /// <summary>
        /// Counts headers seen since the last line-handled item; it is printed only while waiting
        /// for a payload.
        /// </summary>
        int plusIPDPkgCnt = 0;
        /// <summary>
        /// The caller has already checked that five bytes are present. Each byte is compared to a
        /// char through implicit widening.
        /// </summary>
        private bool IsPlusIPD(byte[] header, int offset)
        {
            if (header[offset] != '+') return false;
            if (header[1 + offset] != 'I') return false;
            if (header[2 + offset] != 'P') return false;
            if (header[3 + offset] != 'D') return false;
            if (header[4 + offset] != ',') return false;
            return true;
        }

        private void ReadReceivedData(char[] header, int headerCnt)
        {

        }

        public delegate void ComDataReceivedHandler(object sender, string line, byte[] data);

        public delegate void ConnectionChangedHandler(object sender, bool isConnect);
    }
}
