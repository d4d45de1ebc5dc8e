/*
 * Times code blocks, or measures the memory they allocate, and hands the results to a report
 * callback. Each timing overload builds a MeasureReporterForTime, whose Stopwatch starts on
 * creation and is stopped and reported on disposal. Overloads that take an action run it inside a
 * using block, so the report still runs if the action throws. Reports go to a MeasureReportTarget,
 * an NLog logger or a raw Stopwatch callback.
 */
using System;
using System.Diagnostics;
using NLog;

namespace Sollavo.Core.Diagnostics
{
  public static class Measure
  {
    private static readonly Logger Log = LogManager.GetCurrentClassLogger();

    /// <summary>
    /// Both built-in targets print whole elapsed milliseconds, so runs under one millisecond show
    /// 0.
    /// </summary>
    public static readonly MeasureReportTarget ConsoleTarget = new MeasureReportTarget("Console", (ctx, sw) => System.Console.WriteLine("{0} Elapsed: {1} ms", ctx, sw.ElapsedMilliseconds));
    public static readonly MeasureReportTarget TraceTarget = new MeasureReportTarget("Trace", (ctx, sw) => Trace.TraceInformation("{0} Elapsed: {1} ms", ctx, sw.ElapsedMilliseconds));

    public static void Time(Action actionToMeasure, string context)
    {
      Time(actionToMeasure, sw => ConsoleTarget.Report(context, sw));
    }



    /// <summary>
    /// Timing starts at this call, and the console line appears when the returned object is
    /// disposed.
    /// </summary>
    public static IDisposable Time(string context )
    {
      return TimeAndReport(ConsoleTarget, context);
    }

    public static IDisposable TimeAndReport(MeasureReportTarget target, string context)
     {
      return new MeasureReporterForTime(sw => target.Report(context, sw));
    }

    public static T TimeAndReport<T>(MeasureReportTarget target, string context, Func<T> action)
    {
      T retVal;
      // The result is returned only after the elapsed time has been reported.
      using (TimeAndReport(target,context))
        retVal = action();
      return retVal;
    }

    public static void TimeAndReport(MeasureReportTarget target, string context, Action action)
    {
      using (TimeAndReport(target,context))
        action();
    }

    public static IDisposable TimeAndReport(Logger logger, string context)
    {
      // The given logger contributes only its Name; the line is written at Trace level through
      // this class's own logger.
      return new MeasureReporterForTime(sw => Log.Trace("Source:{0}; Context:{1}; Elapsed:{2} ms", logger.Name, context, sw.ElapsedMilliseconds));
    }

    public static T TimeAndReport<T>(Logger logger, string context, Func<T> action)
    {
      T retVal;
      using (TimeAndReport(logger, context))
        retVal = action();
      return retVal;
    }

    public static void TimeAndReport(Logger logger, string context, Action action)
    {
      using (TimeAndReport(logger, context))
        action();
    }


    public static void Time(Action actionToMeasure, Action<Stopwatch> reportResults, int loopCount=1)
    {
      using (Time(reportResults))
      {
        // The stopwatch spans every iteration, so three 10 ms runs report about 30 ms in total; a
        // loopCount of zero or less runs nothing.
        for (int i=0; i<loopCount; i++)
          actionToMeasure();
      }
    }

    public static IDisposable Time(Action<Stopwatch> reportResults)
    {
      return new MeasureReporterForTime(reportResults);
    }

    [Obsolete("Use the Time(Action, Action<Stopwatch>, int) method and pass the loopCount")]
    public static void TimeLoop(int loopCount, Action actionToMeasure, Action<Stopwatch> reportResults)
    {
      Time(actionToMeasure, reportResults, loopCount);
    }


    public static void Memory(Action actionToMeasure, string context)
    {
      Memory(actionToMeasure, (memory) => Console.WriteLine(context + ": {0} bytes", memory));
    }

    public static void Memory(Action actionToMeasure, Action<long> reportResults)
    {
      // The forced full collection, and GetTotalMemory waiting for collection, keep old garbage
      // out of the baseline. The later reading does not collect, so the action's short-lived
      // allocations count too.
      GC.Collect(2, GCCollectionMode.Forced);

      var curr = GC.GetTotalMemory(true);
      actionToMeasure();
      var newCurr = GC.GetTotalMemory(false);
      long memUsed = newCurr - curr;

      reportResults(memUsed);
    }

  }

  /// <summary>
  /// Allows you to 'using' (e.g. autodispose) for reporting the elapsed time of an operation.
  /// </summary>
  internal class MeasureReporterForTime : IDisposable
  {
    private readonly Action<Stopwatch> _reportResults;
    private readonly Stopwatch _watch;

    public MeasureReporterForTime(Action<Stopwatch> reportResults)
    {
      _reportResults = reportResults;
      _watch = new Stopwatch();
      _watch.Start();
    }

    /// <summary>
    /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
    /// </summary>
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Releases unmanaged and - optionally - managed resources
    /// </summary>
    /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
    protected virtual void Dispose(bool disposing)
    {
      if (!disposing)
        return;
      if (_watch == null)
        return;
      // Stopping before the callback makes the reported time final, and a second Dispose reports
      // the same value again.
      _watch.Stop();
      if (_reportResults == null)
        return;
      _reportResults(_watch);
    }
  }
}
