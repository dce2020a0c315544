/*
 * Runs analytics calls off the caller's thread. Each Track method wraps a native call in a
 * delegate, and Enqueue counts it and adds it to a blocking queue. One lazily started background
 * thread runs the delegates in order. A pending counter and a manual-reset event let Flush wait
 * until the queue drains.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace BA.Tools
{
    // Sends analytics events one after another on a single background thread, so callers never block on them.
    internal static class Mixpanel
    {
        /// <summary>
        /// The queue is never completed, so the worker loops for the life of the process. Being a
        /// background thread, it doesn't keep the process alive.
        /// </summary>
        private static readonly BlockingCollection<Action> Queue = new BlockingCollection<Action>();
        private static readonly object StartLocker = new object();
        private static readonly object PendingLocker = new object();
        /// <summary>
        /// Starts signaled because nothing is pending. It is reset when the count goes from 0 to 1
        /// and set again when the count returns to 0.
        /// </summary>
        private static readonly ManualResetEventSlim Idle = new ManualResetEventSlim(true);

        private static Thread _worker;
        private static int _pending;

        public static void TrackActOnInstallerScreen(string action)
        {
            Enqueue(() => LanmezaCAApiProvider.TrackActOnInstallerScreen(LanmezaCAApiProvider.ToCppString(action)));
        }

        public static void TrackInstallationStarts()
        {
            Enqueue(() => LanmezaCAApiProvider.TrackInstallationStarts());
        }

        public static void TrackInstallationEnds(string status, string reason)
        {
            Enqueue(() => LanmezaCAApiProvider.TrackInstallationEnds(LanmezaCAApiProvider.ToCppString(status),
                LanmezaCAApiProvider.ToCppString(reason)));
        }

        // Waits until every queued event has been sent, or the timeout elapses.
        public static void Flush(TimeSpan timeout)
        {
            try
            {
                // Returns after the timeout even if events are still pending, and swallows any
                // exception.
                Idle.Wait(timeout);
            }
            catch
            {
            }
        }

        private static void Enqueue(Action send)
        {
            try
            {
                EnsureWorker();

                lock (PendingLocker)
                {
                    // The count rises before the item is queued. Otherwise the worker could finish
                    // the item, decrement first and set Idle while this event was still
                    // outstanding.
                    if (++_pending == 1)
                        Idle.Reset();
                }

                Queue.Add(send);
            }
            catch
            {
            }
        }

        private static void EnsureWorker()
        {
            lock (StartLocker)
            {
                // Checked under the lock so that concurrent first calls start only one worker.
                if (_worker != null)
                    return;

                _worker = new Thread(Loop) { IsBackground = true, Name = "EvvaTra.Mixpanel" };
                _worker.Start();
            }
        }

        private static void Loop()
        {
            foreach (var send in Queue.GetConsumingEnumerable())
            {
                try
                {
                    // A failing send is logged and skipped. The finally block still lowers the
                    // count, so Flush isn't left waiting on it.
                    send();
                }
                catch (Exception e)
                {
                    try
                    {
                        EvvaTra.TrackDebug("Mixpanel event failed: " + e.Message);
                    }
                    catch
                    {
                    }
                }
                finally
                {
                    lock (PendingLocker)
                    {
                        if (--_pending == 0)
                            Idle.Set();
                    }
                }
            }
        }
    }
}
