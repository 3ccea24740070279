using System;
using System.Runtime.InteropServices;

namespace QUARONIX.Components
{
	/// <summary>
	/// Summary description for PerformanceTimer.
	/// </summary>
	public sealed class PerformanceTimer
	{
		private long _PerfTimerStart = 0;
		private long _PerfTimerFrequency = 1;

		[DllImport("Kernel32.dll")]
		private static extern bool QueryPerformanceCounter(out long lpPerformanceCount);

		[DllImport("Kernel32.dll")]
		private static extern bool QueryPerformanceFrequency(out long lpFrequency);

		/// <summary>
		/// Throws when the hardware has no high-resolution counter. Timing starts at construction.
		/// </summary>
		public PerformanceTimer()
		{
			if (!QueryPerformanceFrequency(out _PerfTimerFrequency)) {
				throw new ArgumentException("QueryPerformanceFrequency not supported.");
			} //end if
			QueryPerformanceCounter(out _PerfTimerStart);
		} //end of PerformanceTimer constructor

		public void Restart()
		{
			QueryPerformanceCounter(out _PerfTimerStart);
		} //End Restart

		public double ElapsedSeconds
		{
			get
			{
				long currentTime;
				QueryPerformanceCounter(out currentTime);
				// Counter ticks are divided by ticks per second. For example, 3,000,000 ticks at
				// 10,000,000 per second gives 0.3 s.
				double returnTime = (currentTime - _PerfTimerStart)/(double)_PerfTimerFrequency;
				return returnTime;
			}
		}//End of elapse timer

		public double ElapsedMS
		{
			get{return ElapsedSeconds * 1000.0;}
		}//End of elapsed

		public string LastMS
		{
			get
			{
				// Formats to two decimals with no forced leading zero: 12.345 gives "12.35" and
				// 0.5 gives ".50". Reading this value also restarts the timer, so each read
				// measures the time since the previous one.
				string data = string.Format("{0:#.00}", ElapsedMS);
				Restart();
				return data;
			}
		}//End of last ms

	}
}
