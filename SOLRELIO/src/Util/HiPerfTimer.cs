using System.Runtime.InteropServices;
using System.Threading;
using System.ComponentModel; //Win32Exception

namespace SOLRELIO.Util
{
    /// <summary>
    /// A High Performance Timer Class
    /// </summary>
    public class HiPerfTimer
    {
        /// <summary>
        /// All three values are in performance-counter ticks; _Frequency is ticks per second and
        /// never changes after construction.
        /// </summary>
        private long _StartTime, _ExpiryTime, _Frequency;
        /// <summary>
        /// Declare the Windows API function for accessing the High Performance Counter
        /// </summary>
        /// <param name="lpPerformanceCount"></param>
        /// <returns></returns>
        [DllImport("Kernel32.dll")]
        private static extern bool QueryPerformanceCounter(out long lpPerformanceCount);

        /// <summary>
        /// Declare the Windows API function for determing the frequency of performance counter ticks
        /// </summary>
        /// <param name="lpFrequency"></param>
        /// <returns></returns>
        [DllImport("Kernel32.dll")]
        private static extern bool QueryPerformanceFrequency(out long lpFrequency);

        private bool _TimerSet = false;
        /// <summary>
        /// Class Constructor
        /// </summary>
        public HiPerfTimer()
        {
            _StartTime = 0;
            // Without a usable performance counter no timing here can work, so construction fails
            // at once with the Win32 error.
            if (!QueryPerformanceFrequency(out _Frequency))
            {
                throw new Win32Exception();
            }
        }
        /// <summary>
        /// This function sets the value of the StartTime argument to the current value of
        /// the performance counter.
        /// </summary>
        public void Start()
        {
            // Yields the rest of the time slice so the start reading is less likely to be split by
            // a thread switch.
            Thread.Sleep(0);
            QueryPerformanceCounter(out _StartTime);
            _TimerSet = true;
        }

        public void Stop()
        {
            _TimerSet = false;
        }

        /// <summary>
        /// Arms the timer to expire after the given milliseconds. Example: a frequency of 3,000,000
        /// and 50 ms give an expiry 150,000 ticks after the start.
        /// </summary>
        public void Start(int milliSeconds)
        {
            QueryPerformanceCounter(out _StartTime);
            // Multiplying before dividing keeps sub-second precision; dividing first would
            // truncate to zero for any frequency below 1000.
            _ExpiryTime = _StartTime + ((_Frequency * milliSeconds) / 1000);
            _TimerSet = true;
        }

        /// <summary>
        /// An unarmed or stopped timer always reports expired. Start() without a duration leaves
        /// the previous expiry in place.
        /// </summary>
        public bool IsExpired
        {
            get
            {
                if (!_TimerSet)
                    return true;

                long count;
                QueryPerformanceCounter(out count);

                // Expiry is reached once the counter equals the expiry tick, not only after it
                // passes it.
                if (_ExpiryTime > count)
                {
                    return false;
                }

                return true;
            }
        }
    }

}
