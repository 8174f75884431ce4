/*
 * Hands out loggers named after a type's full name, each appending one line per call to the same
 * DorbeVex.log in the data folder. All loggers share one static lock, so lines written by threads
 * of this process never interleave within the file.
 */
using System;
using System.IO;

namespace DorbeVex.Common.Logging
{
    /// <summary>
    /// Hands out the logs that write to the log file in the data folder
    /// </summary>
    public static class LogManager
    {
        private static readonly object sync = new object();

        public static ILog GetLog(Type type)
        {
            // A new logger is made on every call; it holds only its name, so nothing is cached.
            return new FileLog(type.FullName);
        }

        private class FileLog : ILog
        {
            private readonly string name;

            public FileLog(string name)
            {
                this.name = name;
            }

            public bool IsDebugEnabled
            {
                // Always true, and Debug writes its lines like any other level.
                get { return true; }
            }

            public void Info(string format, params object[] args)
            {
                Write("INFO", Format(format, args));
            }

            public void Debug(string format, params object[] args)
            {
                Write("DEBUG", Format(format, args));
            }

            public void Error(string message)
            {
                Write("ERROR", message);
            }

            public void Error(Exception ex)
            {
                Write("ERROR", ex.ToString());
            }

            public void Error(Exception ex, string format, params object[] args)
            {
                Write("ERROR", Format(format, args) + Environment.NewLine + ex);
            }

            private static string Format(string format, object[] args)
            {
                // Without args the format is written unchanged, so braces need no escaping:
                // Info("{x}") writes {x}, while Info("{0}", 5) writes 5.
                return args == null || args.Length == 0 ? format : string.Format(format, args);
            }

            private void Write(string level, string message)
            {
                // Each line holds the local time to the millisecond, the level, the logger name
                // and the message.
                var line = string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} {1} {2}: {3}{4}", DateTime.Now, level, name, message, Environment.NewLine);
                lock (sync)
                {
                    try
                    {
                        // The folder is created on every write, so logging works before anything
                        // else has made it.
                        Directory.CreateDirectory(ApplicationSettings.DataFolder);
                        File.AppendAllText(Path.Combine(ApplicationSettings.DataFolder, "DorbeVex.log"), line);
                    }
                    catch (IOException)
                    {
                        // the log must never break the caller; another process may hold the file
                    }
                }
            }
        }
    }
}
