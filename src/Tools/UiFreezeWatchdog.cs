/*
 * A background thread wakes every 500 ms and posts a ping to the dispatcher, and the ping stamps
 * the time when the UI thread finally runs it. The thread compares the clock with the last stamp;
 * once the gap reaches the threshold it reports one freeze through EvvaTra.TrackFreeze, and when
 * the gap drops back it reports the recovery, so each freeze gives one report and one recovery
 * message. The loop ends on Stop or Dispose, on dispatcher shutdown, or once SentryReporter has
 * recorded a crash.
 */
namespace BA.Tools
{
    using System;
    using System.Diagnostics;
    using System.Threading;
    using System.Windows.Threading;

    /// <summary>Detects a wedged WPF dispatcher from a background thread (a wedged dispatcher cannot report its own freeze).</summary>
    internal sealed class UiFreezeWatchdog : IDisposable
    {
        private static readonly TimeSpan PollInterval = TimeSpan.FromMilliseconds(500);

        private readonly Dispatcher _dispatcher;
        private readonly long _thresholdMs;
        /// <summary>
        /// A single monotonic clock read by both threads, counting milliseconds since construction.
        /// </summary>
        private readonly Stopwatch _clock = Stopwatch.StartNew();
        private readonly ManualResetEvent _stopEvent = new ManualResetEvent(false);
        private Thread _thread;
        private long _lastAliveMs;
        /// <summary>
        /// 1 while a ping is queued but has not yet run on the dispatcher.
        /// </summary>
        private int _pingPending;

        public UiFreezeWatchdog(Dispatcher dispatcher, TimeSpan threshold)
        {
            _dispatcher = dispatcher ?? throw new ArgumentNullException("dispatcher");
            // Fractional milliseconds are dropped.
            _thresholdMs = (long)threshold.TotalMilliseconds;
        }

        public void Start()
        {
            // A second Start while a thread is running does nothing.
            if ( _thread != null )
            {
                return;
            }

            // Resets the liveness time so the time before Start never counts as a freeze, and the
            // stop signal so a Start after Stop runs again.
            Interlocked.Exchange(ref _lastAliveMs, _clock.ElapsedMilliseconds);
            _stopEvent.Reset();
            _thread = new Thread(Loop) { IsBackground = true, Name = "EvvaTra.UiFreezeWatchdog" };
            _thread.Start();
        }

        public void Stop()
        {
            _stopEvent.Set();

            // Joining is skipped when Stop runs on the watchdog thread itself, and the wait is
            // capped at two seconds.
            if ( _thread != null && _thread != Thread.CurrentThread )
            {
                _thread.Join(TimeSpan.FromSeconds(2));
            }

            _thread = null;
        }

        public void Dispose()
        {
            Stop();
        }

        private void Loop()
        {
            try
            {
                LoopCore();
            }
            catch
            {
                // Diagnostics must never break the installer.
            }
        }

        private void LoopCore()
        {
            bool reported = false;
            long freezeStartedAtMs = 0;

            while ( !_stopEvent.WaitOne(PollInterval) )
            {
                if ( _dispatcher.HasShutdownStarted || SentryReporter.HasCrashed )
                {
                    return;
                }

                // Never queue a second ping while one is still waiting, or a wedge would pile pings up behind it.
                if ( Interlocked.CompareExchange(ref _pingPending, 1, 0) == 0 )
                {
                    try
                    {
                        // Input priority runs only after pending higher-priority work such as
                        // Normal and Render, so a busy queue also counts as unresponsive.
                        _dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(() =>
                        {
                            Interlocked.Exchange(ref _lastAliveMs, _clock.ElapsedMilliseconds);
                            Interlocked.Exchange(ref _pingPending, 0);
                        }));
                    }
                    catch
                    {
                        // Clearing the flag on failure lets the next poll try again instead of
                        // never pinging.
                        Interlocked.Exchange(ref _pingPending, 0);
                    }
                }

                long now = _clock.ElapsedMilliseconds;
                long lastAlive = Interlocked.Read(ref _lastAliveMs);
                long unresponsiveMs = now - lastAlive;

                // Example: with a 5000 ms threshold, a last stamp at 10000 and now 15200, the gap
                // is 5200, so one freeze is reported.
                if ( !reported && unresponsiveMs >= _thresholdMs )
                {
                    reported = true;
                    freezeStartedAtMs = lastAlive;

                    try
                    {
                        EvvaTra.TrackFreeze(TimeSpan.FromMilliseconds(unresponsiveMs));
                    }
                    catch
                    {
                    }
                }
                else if ( reported && unresponsiveMs < _thresholdMs )
                {
                    reported = false;

                    try
                    {
                        // The duration runs from the last stamp before the freeze to the first one
                        // after it: 10000 to 22000 gives 12000 ms.
                        EvvaTra.TrackDebug(string.Format("UI recovered after freeze of {0} ms.", ( lastAlive - freezeStartedAtMs )));
                    }
                    catch
                    {
                    }
                }
            }
        }
    }
}
