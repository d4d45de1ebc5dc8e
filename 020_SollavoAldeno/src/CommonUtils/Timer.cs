/*
 * Measures elapsed time, reading the Kernel32 performance counter when it reports a frequency
 * other than 1000 and Environment.TickCount otherwise. The constructor picks the source once,
 * Start and Stop record readings of Value, and InSeconds divides their difference by frequency.
 */
using System;
using System.Runtime.InteropServices;

namespace Sollavo.Aldeno.CommonUtils
{
	public class Timer
	{
		private long frequency;
		private long startTime;
		private long stopTime;

		private const string lib = "Kernel32.dll";
		[DllImport( lib, EntryPoint = "QueryPerformanceCounter" )]
		private static extern int QueryPerformanceCounter( ref long count );

		[DllImport( lib, EntryPoint = "QueryPerformanceFrequency" )]
		private static extern int QueryPerformanceFrequency( ref long frequency );

		private enum TimerMethod
		{
			HighPerformance,
			TickCount
		};

		private TimerMethod timerMethod =
		  TimerMethod.TickCount;

		private long Value
		{
			get
			{
				long result = 0;
				switch ( timerMethod )
				{
					case TimerMethod.HighPerformance:
						QueryPerformanceCounter( ref result );
						return result;

					case TimerMethod.TickCount:
						return Environment.TickCount;
					default:
						throw new Exception( "Unknown timerMethod: " +
						  timerMethod.ToString() );
				}
			}
		}
		public Timer()
		{
			startTime = 0;
			stopTime = 0;
			int returnVal =
			  QueryPerformanceFrequency( ref frequency );
			// If the call returns zero or reports exactly 1000 per second, TickCount is used and
			// frequency is fixed at 1000, so its millisecond readings still divide into seconds.
			if ( ( returnVal != 0 ) &&
			   ( frequency != 1000 ) )
			{
				timerMethod = TimerMethod.HighPerformance;
			}
			else
			{
				frequency = 1000;
				timerMethod = TimerMethod.TickCount;
			}
		}

		public long Frequency
		{
			get
			{
				return frequency;
			}
		}

		public void Start()
		{
			stopTime = 0;
			startTime = Value;
		}

		public void Stop()
		{
			if ( startTime == 0 )
				throw new Exception( "Must call Start() before calling Stop()" );
			stopTime = Value;
		}

		public double InSeconds
		{
			get
			{
				// A zero stopTime means the timer is still running, so the current reading is used
				// instead; for example, readings 500 and 3000 at frequency 1000 give 2.5 seconds.
				if ( stopTime == 0 )
					return ( ( Value - startTime ) /
					  (double)frequency );
				else
					return ( ( stopTime - startTime ) /
					  (double)frequency );
			}
		}

		public long InMilliseconds
		{
			get
			{
				return (long)Math.Round( InSeconds * 1000d, 0 );
			}
		}

	}

}
