/*
 * Appends tagged, time-stamped entries to one text file per day in a DataSyncError folder under a
 * base directory. All of its state is static and shared: the base directory, the on/off switch and
 * the lock. Writes from several threads are serialized by the lock.
 */
using System;
using System.IO;
namespace Utils
{
    public class Logger
    {
        private static readonly object _fileLock = new object();
        private static string path = AppDomain.CurrentDomain.BaseDirectory;
        public static void Log(string tag, string msg)
        {
            if (!_enable)
            {
                return;
            }
            // Without the lock, concurrent callers could interleave lines or collide opening the
            // same file.
            lock (_fileLock)
            {
                // The folder is rebuilt from the current path on every call, so setLogPath takes
                // effect on the next entry.
                string logFolder = Path.Combine(path, "DataSyncError");
                if (!Directory.Exists(logFolder))
                {
                    Directory.CreateDirectory(logFolder);
                }
                string logFileName = DateTime.Now.ToString("yyyy-MM-dd") + "ErrLog.txt";
                // The true argument appends, keeping earlier entries from the same day.
                using (StreamWriter streamWriter = new StreamWriter(Path.Combine(logFolder, logFileName), true))
                {
                    streamWriter.WriteLine("***********************************************************************");
                    streamWriter.WriteLine(DateTime.Now.ToString("HH:mm:ss"));
                    streamWriter.WriteLine(tag + ":" + msg);
                    streamWriter.WriteLine("---------------------------------------------------------");
                    streamWriter.Close();
                }
            }
        }
        public static void setLogPath(string path)
        {
            Logger.path = path;
        }
        private static bool _enable = true;
        public static void SetEnable(bool enable)
        {
            _enable = enable;
        }
    }
}
