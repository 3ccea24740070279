using System.Threading;
using System.Timers;

namespace QUARONIX.Components
{
    /// <summary>
    /// A non-threaded elapsed timer that offers two events during
    /// the normal time intervals
    /// </summary>
    /// <remarks>
    /// please note that this timer is primarily designed for intervals greater than 150 ms
    /// Faster intervals may work but no guatantees to accuracy are ever made in the pipeline:
    /// -- This class assumes that the values are not set inside of the timer event
    /// -- The timer must be stop before being garbage collection
    /// -- There are no dependecies on or with the win timer system in this implementation.
    /// -- This class assumes lossy data due to the lack of pipelining is acceptable the user must manage
    ///    the state based on time on his or own.
    /// </remarks>
    public sealed class MajorMinorTimer
    {
        /// <summary>
        /// Events alternate: Minor, Major, Minor, and so on. Each fires on a thread-pool thread.
        /// </summary>
        public event System.Timers.ElapsedEventHandler MajorElapsed;
        public event System.Timers.ElapsedEventHandler MinorElapsed;

        private enum State
        {
            Major,
            Minor
        }


        private System.Timers.Timer _Timer;
        private State _LastEvent;
        private double _MajorInterval;
        private double _MinorInterval;
        private readonly object _Sync = new object();
        private bool _Running;

        public MajorMinorTimer(double interval)
        {
            // A third of the cycle goes to one phase and two thirds to the other. For 900 ms,
            // minor is 300 and major is 600. The wait before a Major event is the minor interval,
            // and the wait before a Minor event is the major interval.
            _MinorInterval = interval / 3;
            _MajorInterval = interval - _MinorInterval;
            // With AutoReset off, each tick is restarted by hand after its handlers return. Ticks
            // therefore never overlap, but handler run time adds to every period.
            _Timer = new System.Timers.Timer() { AutoReset = false };
            _Timer.Elapsed+=new ElapsedEventHandler((sender, e)=>
                {
                    if (_LastEvent == State.Minor)
                    {
                        if (MajorElapsed != null) MajorElapsed(this, e);
                        _LastEvent = State.Major;
                        _Timer.Interval = _MajorInterval;
                    }
                    else
                    {
                        if (MinorElapsed != null) MinorElapsed(this, e);
                        _LastEvent = State.Minor;
                        _Timer.Interval = _MinorInterval;
                    }
                    lock (_Sync)
                    {
                        if (_Running) _Timer.Start();
                    }
                });
        }//End constructor

        /// <summary>
        /// Starts the timers major/minor event structure
        /// </summary>
        public void Start()
        {
            // The first tick comes after about 1 ms. Because _LastEvent is set to Major, that
            // first event is Minor.
            _Timer.Interval = 1;
            _LastEvent = State.Major;
            lock (_Sync)
            {
                _Running = true;
                _Timer.Start();
            }
        }

        /// <summary>
        /// Stops the current timer operation
        /// </summary>
        public void Stop()
        {
            // This stops pending ticks. A handler already running will not call Start again at
            // its end.
            lock (_Sync)
            {
                _Running = false;
                _Timer.Stop();
            }
        }
    }
}
