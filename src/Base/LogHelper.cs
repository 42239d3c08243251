/*
 * Appends one line per call, with a timestamp and level, to a per-day file in the Log folder
 * beside the program. The public methods only pick the level and build the message, and Write does
 * the file work under a lock.
 */
using System;
using System.IO;

namespace WFanManager.Base
{
    /// <summary>
    /// 日志：每行带时间和级别，写入程序目录 Log\ 下当天的文件
    /// </summary>
    public class LogHelper
    {
        /// <summary>
        /// Lets only one thread append at a time, so lines from different threads don't collide on
        /// the same file.
        /// </summary>
        private static readonly object locker = new object();

        public static void Debug(string message)
        {
            Write("DEBUG", message);
        }

        public static void Info(string message)
        {
            Write("INFO", message);
        }

        public static void Error(string message)
        {
            Write("ERROR", message);
        }

        public static void Error(string message, Exception ex)
        {
            // The exception's ToString, with its type, message and stack trace, follows the
            // message on the next line.
            Write("ERROR", message + Environment.NewLine + ex);
        }

        private static void Write(string level, string message)
        {
            try
            {
                string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");
                lock (locker)
                {
                    Directory.CreateDirectory(folder);
                    // The file name uses the date at the moment of writing, so a line logged after
                    // midnight goes into the next day's file.
                    File.AppendAllText(Path.Combine(folder, DateTime.Now.ToString("yyyy-MM-dd") + ".log"),
                        DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " [" + level + "] " + message + Environment.NewLine);
                }
            }
            catch (Exception)
            {
                // A log that can't be written must not stop the program.
            }
        }
    }
}
