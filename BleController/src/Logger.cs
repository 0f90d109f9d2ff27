/*
 * Static logging that appends tagged, timestamped lines to daily text files in a logs folder
 * beside the application, with one file per level. Each public call first runs Init, which sets up
 * the folder and path once. It then drops messages below the minimum level, and Log builds the
 * file name and writes the line.
 */
using System;
using System.IO;
using System.Text;

namespace BleController
{
    public class Logger
    {
        private static string logFilePath;

        public enum Level
        {
            /// <summary>
            /// DEBUG is lowest and ERROR highest, so raising the minimum filters from DEBUG upward.
            /// </summary>
            ERROR = 2, DEBUG = 0, INFO = 1
        };

        private static Level minLevel = Level.DEBUG;

        private static void Init()
        {
            if (logFilePath == null)
            {
                String logPath = AppDomain.CurrentDomain.BaseDirectory + "logs";
                if (!Directory.Exists(logPath))
                {
                    Directory.CreateDirectory(logPath);
                }
                logFilePath = logPath + "\\" + "devicelog";
                // Runs after logFilePath is set, so the start line lands in today's info file.
                Log(Level.INFO, "driver", "start");
            }
        }
        /// <summary>
        /// An instance setter, but it changes the static minimum shared by every caller.
        /// </summary>
        public Logger.Level LogLevel { set { minLevel = value; } }

        public static void Error(string tag, string content)
        {
            Init();
            if (minLevel > Level.ERROR)
                return;
            Log(Level.ERROR, tag, content);
        }

        public static void Debug(string tag, string content)
        {
            Init();
            if (minLevel > Level.DEBUG)
                return;
            Log(Level.DEBUG, tag, content);
        }

        public static void Info(string tag, string content)
        {
            Init();
            if (minLevel > Level.INFO)
                return;
            Log(Level.INFO, tag, content);
        }

        private static void Log(Level level, string tag, string content)
        {
            StringBuilder sb = new StringBuilder();
            // Adds -yyyy-MM-dd- from the current date, then the level name and .txt, which gives
            // one file per level per day.
            sb.Append(logFilePath).Append(string.Format("{0:-yyyy-MM-dd-}", DateTime.Now));
            switch (level)
            {
                case Level.DEBUG:
                    sb.Append("debug");
                    break;
                case Level.INFO:
                    sb.Append("info");
                    break;
                case Level.ERROR:
                    sb.Append("error");
                    break;
            }
            sb.Append(".txt");

            try
            {
                // Locking on the shared path string serializes writes from concurrent calls, and
                // any write error is silently swallowed.
                System.Threading.Monitor.Enter(logFilePath);
                StreamWriter sw = new StreamWriter(sb.ToString(), true);
                sw.WriteLine("[" + tag + "]" + DateTime.Now + ": " + content);
                sw.Flush();
                sw.Close();
            }
            catch (Exception e)
            {
            }
            finally
            {
                System.Threading.Monitor.Exit(logFilePath);
            }
        }

    }
}
