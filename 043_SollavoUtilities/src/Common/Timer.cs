using System;
using System.Runtime.InteropServices;

namespace Sollavo.Utilities.Common
{
    /// <summary>
    /// The type of timer.
    /// </summary>
    public enum TimerMethod
    {
        /// <summary>
        /// Indicates that a high performance timer should be used.
        /// </summary>
        HighPerformance,
        /// <summary>
        /// Indicates that an environment TickCount should be used.
        /// </summary>
        TickCount
    }

    /// <summary>
    /// A simple high performance timer.
    /// </summary>
    public class Timer
    {
        /// <summary>
        /// High performance timer
        /// </summary>
        [DllImport("Kernel32.dll")]
        private static extern int QueryPerformanceCounter(ref long count);

        /// <summary>
        /// High performance timer frequency
        /// </summary>
        [DllImport("Kernel32.dll")]
        private static extern int QueryPerformanceFrequency(ref long frequency);

        /// <summary>
        /// Kernel32 calls are only available on Windows.
        /// </summary>
        private const string lib = "Kernel32.dll";
        private readonly long _frequency;
        private long _startTime;
        private long _stopTime;

        /// <summary>
        /// Raw reading in the units of the selected counter: performance-counter ticks or
        /// milliseconds since system start.
        /// </summary>
        private long Value
        {
            get
            {
                long result = 0;

                switch (_timerMethod)
                {
                    case TimerMethod.HighPerformance:
                        QueryPerformanceCounter(ref result);
                        return result;
                    case TimerMethod.TickCount:
                        // TickCount is a 32-bit value that wraps, so long intervals measured this
                        // way can come out negative.
                        return Environment.TickCount;
                    default:
                        throw new Exception("Unknown timerMethod: " + _timerMethod);
                }
            }
        }

        private readonly TimerMethod _timerMethod = TimerMethod.TickCount;

        /// <summary>
        /// Initializes a new instance of the <see cref="Timer"/> class.
        /// </summary>
        public Timer()
        {
            _startTime = 0;
            _stopTime = 0;

            // find out if a high performance timer exists
            int highPerf = QueryPerformanceFrequency(ref _frequency);
            // A reported frequency of exactly 1000 is treated the same as having no
            // high-resolution counter.
            if( highPerf != 0 && _frequency != 1000)
            {
                _timerMethod = TimerMethod.HighPerformance;
            }
            else
            {
                // fail back to Environment.TickCount
                _frequency = 1000;
                _timerMethod=TimerMethod.TickCount ;
            }
        }

        /// <summary>
        /// Gets the frequency of the timer.
        /// </summary>
        /// <value>The frequency.</value>
        public long Frequency
        {
            get { return _frequency; }
        }


        /// <summary>
        /// Starts the timer.
        /// </summary>
        public void Start()
        {
            // Clearing the stop time lets InSeconds report a running interval until Stop is
            // called.
            _stopTime = 0;
            _startTime = Value;
        }

        /// <summary>
        /// Stops the timer.
        /// </summary>
        public void Stop()
        {
            // A start reading of 0 is taken to mean Start was never called.
            if (_startTime == 0)
            {
                throw new Exception("Must call Start() before calling Stop()");
            }
            _stopTime = Value;
        }

        /// <summary>
        /// Gets the amount time between Start() and and Stop() calls in seconds.
        /// </summary>
        /// <value>Time in seconds.</value>
        public double InSeconds
        {
            get
            {
                // Before Stop, the elapsed time is measured up to the current reading; e.g. 5000
                // ticks at 1000 per second give 5.0 seconds.
                if (_stopTime == 0)
                {
                    return (Value - _startTime) / (double)_frequency;
                }

                return (_stopTime - _startTime) / (double)_frequency;
            }
        }

        /// <summary>
        /// Gets the amount time between Start() and and Stop() calls in milliseconds.
        /// </summary>
        /// <value>Time in milliseconds.</value>
        public long InMilliseconds
        {
            get
            {
                // Rounded to the nearest millisecond, e.g. 1.2346 s gives 1235.
                return (long)Math.Round(InSeconds * 1000, 0);
            }
        }
    }
}
