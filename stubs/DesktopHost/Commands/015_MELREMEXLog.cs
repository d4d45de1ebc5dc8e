// DesktopHost commands for 015_MELREMEXLog: the trace log the desktop program writes.
using System;
using System.Diagnostics;
using System.IO;
using MELREMEX.Log;

namespace DesktopHost
{
    public static class LogCommands
    {
        /// <summary>LogWrite logFile None|Trace|Debug message...: a LogWriter at that level, then a trace
        /// line and a debug line through the code's static helpers; prints the log file.</summary>
        public static int LogWrite(string[] args)
        {
            var writer = new LogWriter(args[0], "1.0", "1.0.0", (LogLevels)Enum.Parse(typeof(LogLevels), args[1]));
            string message = string.Join(" ", args, 2, args.Length - 2);
            LogWriter.WriteLog("trace: " + message);
            LogWriter.WriteDebugLog("debug: " + message, false);
            writer.Close();
            Console.Write(File.ReadAllText(args[0]));
            return 0;
        }
    }
}
