/*
 * Writes timestamped log lines to a file, flushing after each write, and registers itself as a
 * listener with Trace or Debug depending on a level. The constructor opens the file and writes an
 * environment header, then sets LogLevel, which does the registration. The static helpers send
 * messages through Trace, so they reach this file only once an instance is registered. The level
 * is held in a static field, so every instance shares it. Write errors are swallowed, and Close
 * releases the file.
 */
#define TRACE
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace MELREMEX.Log
{
    public class LogWriter: TraceListener
    {
        StreamWriter writer;
        /// <summary>
        /// Static, so WriteDebugLog can check the level without an instance.
        /// </summary>
        private static LogLevels _logLevel;
        public LogLevels LogLevel
        {
            get
            {
                return LogWriter._logLevel;
            }

            set
            {
                // The instance is removed from the old level's collection only when the level
                // changes. AddListener runs every time, and its Contains check keeps setting Trace
                // twice from adding the instance twice.
                if (value != LogWriter._logLevel)
                {
                    RemoveListener(LogWriter._logLevel);

                    LogWriter._logLevel = value;
                }

                AddListener(LogWriter._logLevel);
            }
        }

        public LogWriter(string path, string appVersion, string codeVersion)
            : this(path, appVersion, codeVersion, LogLevels.Trace)
        {
        }

        public LogWriter(string path, string appVersion, string codeVersion, LogLevels logLevel)
        {
            try
            {
                // If opening the file throws, the catch swallows it, writer stays null, and
                // LogLevel is never set, so the instance writes nothing and is never registered.
                this.writer = new StreamWriter(path);
                WriteLine("Operating system: " + Environment.OSVersion.ToString());
                WriteLine("Current directory: " + Environment.CurrentDirectory);
                WriteLine(".Net version: " + Environment.Version.ToString());
                WriteLine("User Name: " + Environment.UserName);
                WriteLine("No. processors: " + Environment.ProcessorCount);
                WriteLine("Machine name: " + Environment.MachineName);
                WriteLine("Application version: " + appVersion);
                WriteLine("Code version: " + codeVersion);
                this.LogLevel = logLevel;
            }
            catch
            {
            }
        }

        public override void Write(string message)
        {
            try
            {
                if (this.writer != null)
                {
                    this.writer.Write(message);
                    this.writer.Flush();
                }
            }
            catch
            {
            }
        }

        public override void WriteLine(string message)
        {
            try
            {
                if (this.writer != null)
                {
                    // The thread id goes into the custom date format string before formatting, so
                    // the prefix reads date, time, then the thread id in brackets.
                    this.writer.Write(DateTime.Now.ToString(string.Format("yyyy-MM-dd HH:mm:ss [{0}]: ", Thread.CurrentThread.ManagedThreadId)));
                    this.writer.WriteLine(message);
                    this.writer.Flush();
                }
            }
            catch
            {
            }
        }
        public void Close()
        {
            if (this.writer != null)
            {
                try
                {
                    this.writer.Close();
                    this.writer = null;
                }
                catch
                {
                    // The writer is cleared even when Close throws, so later writes become no-ops.
                    this.writer = null;
                }
            }
        }

        public static void WriteLogForError(Exception ex, bool showMsg)
        {
            // Logs the message and stack trace, plus one level of inner exception.
            Trace.WriteLine(ex.Message);
            Trace.WriteLine(ex.StackTrace);
            if (ex.InnerException != null)
            {
                Trace.WriteLine(ex.InnerException.Message);
                Trace.WriteLine(ex.InnerException.StackTrace);
            }
        }

        public static void WriteDebugLog(string message, bool showMsg)
        {
            // Messages are logged only while the shared level is Debug. Trace.Fail also reports
            // the message as a failure to the registered listeners.
            if (LogWriter._logLevel == LogLevels.Debug)
            {
                Trace.WriteLine(message);
                if (showMsg)
                    Trace.Fail(message);
            }
        }

        public static void WriteLog(string message)
        {
            Trace.WriteLine(message);
        }

        private void RemoveListener(LogLevels logLevel)
        {
            switch (logLevel)
            {
                case LogLevels.Trace:
                    // The Contains guards make removing an instance that is not in the collection
                    // harmless.
                    if (Trace.Listeners.Contains(this))
                        Trace.Listeners.Remove(this);
                    break;
                case LogLevels.Debug:
                    if(Debug.Listeners.Contains(this))
                        Debug.Listeners.Remove(this);
                    break;
            }
        }

        private void AddListener(LogLevels logLevel)
        {
            switch (logLevel)
            {
                case LogLevels.Trace:
                    if(!Trace.Listeners.Contains(this))
                        Trace.Listeners.Add(this);
                    break;
                case LogLevels.Debug:
                    if(!Debug.Listeners.Contains(this))
                        Debug.Listeners.Add(this);
                    break;
            }
        }
    }

    /// <summary>
    /// None matches neither switch case, so an instance at that level sits in neither collection.
    /// </summary>
    public enum LogLevels
    {
        None,
        Trace,
        Debug
    }
}
