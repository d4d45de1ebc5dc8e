/*
 * Checks which lines LogWriter writes at each log level. The Log helper opens a writer on a
 * temporary file, logs one line through the static WriteLog and one through WriteDebugLog, closes
 * the writer and returns the file's lines. The version header lines appear at every level, None
 * included.
 */
using System.Diagnostics;
using System.IO;
using Xunit;

namespace MELREMEX.Log.Tests
{
    public class LogWriterTests
    {
        static string[] Log(LogLevels level)
        {
            string path = Path.GetTempFileName();
            var writer = new LogWriter(path, "1.0", "2.0", level);
            LogWriter.WriteLog("trace line");
            LogWriter.WriteDebugLog("debug line", false);
            writer.LogLevel = LogLevels.None;
            writer.Close();
            string[] lines = File.ReadAllLines(path);
            File.Delete(path);
            return lines;
        }

        [Fact]
        public void TraceLevelWritesTraceButNotDebugLines()
        {
            string[] lines = Log(LogLevels.Trace);
            Assert.Contains(lines, l => l.EndsWith("Application version: 1.0"));
            Assert.Contains(lines, l => l.EndsWith("trace line"));
            Assert.DoesNotContain(lines, l => l.EndsWith("debug line"));
        }

        [Fact]
        public void DebugLevelAddsDebugLinesAndNoneWritesOnlyTheHeader()
        {
            Assert.Contains(Log(LogLevels.Debug), l => l.EndsWith("debug line"));
            string[] none = Log(LogLevels.None);
            Assert.Contains(none, l => l.EndsWith("Code version: 2.0"));
            Assert.DoesNotContain(none, l => l.EndsWith("trace line"));
        }

        [Fact]
        public void A_new_writer_after_closing_the_first_at_the_same_level_writes_the_lines()
        {
            string path = Path.GetTempFileName();
            // This writer is opened and closed on its own file before Log opens a second writer at
            // the same level.
            var first = new LogWriter(path, "1.0", "2.0", LogLevels.Trace);
            first.Close();
            Assert.Contains(Log(LogLevels.Trace), l => l.EndsWith("trace line"));
            // Takes the closed first writer out of Trace.Listeners before its file is deleted.
            Trace.Listeners.Remove(first);
            File.Delete(path);
        }
    }
}
