using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Automation.Peers;
using System.Windows.Threading;

namespace BA.Tools
{
    /// <summary>
    /// Proactively runs the static initialization of <see cref="AutomationPeer"/>.
    /// </summary>
    internal static class AutomationPeerPrewarm
    {
        /// <summary>Breadcrumb/extra name for the prewarm.</summary>
        public const string TagName = "automation_peer.prewarm";

        /// <summary>Extra key for the prewarm duration in ms.</summary>
        public const string DurationExtraName = "automation_peer.prewarm_ms";

        /// <summary>Extra key for the number of suppressed reentrancy occurrences.</summary>
        public const string ReentrancyExtraName = "automation_peer.prewarm_reentrancy";

        /// <summary>
        /// Static state, so only one prewarm can be tracked at a time.
        /// </summary>
        private static bool _running;
        private static int _suppressedReentrancy;

        /// <summary>
        /// Outcome of a <see cref="Run()"/> invocation. ElapsedMs/SuppressedReentrancy are always populated.
        /// </summary>
        public sealed class Result
        {
            /// <summary>True if the prewarm completed; false if the warm-up threw.</summary>
            public bool Succeeded { get; set; }

            /// <summary>Wall time spent prewarming, in ms.</summary>
            public long ElapsedMs { get; set; }

            /// <summary>The thrown exception, when Succeeded is false.</summary>
            public Exception Error { get; set; }

            /// <summary>
            /// Number of WPF reentrancy occurrences (InvalidOperationException from WndProcHook) suppressed while
            /// the prewarm ran.
            /// </summary>
            public int SuppressedReentrancy { get; set; }
        }

        /// <summary>
        /// Runs the AutomationPeer prewarm synchronously on the calling thread.
        /// </summary>
        public static Result Run()
        {
            return Run(() =>
            {
                RuntimeHelpers.RunClassConstructor(typeof(AutomationPeer).TypeHandle);
            });
        }

        /// <summary>
        /// Test seam: <see cref="Run()"/> over a caller-supplied warm-up action.
        /// </summary>
        internal static Result Run(Action warmUp)
        {
            // The counter is reset before the flag is set, so hits are counted only for this run.
            var sw = Stopwatch.StartNew();
            _suppressedReentrancy = 0;
            _running = true;
            try
            {
                // Exceptions from the warm-up are returned in the Result, never rethrown.
                warmUp();
                return new Result { Succeeded = true, ElapsedMs = sw.ElapsedMilliseconds, SuppressedReentrancy = _suppressedReentrancy };
            }
            catch (Exception ex)
            {
                return new Result { Succeeded = false, ElapsedMs = sw.ElapsedMilliseconds, Error = ex, SuppressedReentrancy = _suppressedReentrancy };
            }
            finally
            {
                // Cleared in finally so later reentrancy exceptions are no longer swallowed.
                _running = false;
            }
        }

        /// <summary>
        /// Fail-open handler for the WPF reentrancy exception while the prewarm is running. Only exceptions thrown
        /// from the real <c>WndProcHook</c> frame are handled; every hit is counted in
        /// <see cref="Result.SuppressedReentrancy"/>.
        /// </summary>
        public static bool TryHandleReentrancy(Exception ex)
        {
            // Returns false outside a prewarm and for unrelated exceptions, so the caller handles
            // them normally.
            if (!_running || !IsProcessingSuspendedException(ex))
            {
                return false;
            }
            _suppressedReentrancy++;
            return true;
        }

        /// <summary>
        /// Returns true only when the exception is an <c>InvalidOperationException</c> thrown from
        /// <c>Dispatcher.WndProcHook</c>, so unrelated failures are not swallowed.
        /// </summary>
        internal static bool IsProcessingSuspendedException(Exception ex)
        {
            // Checks both the method name and the declaring type so a WndProcHook method on
            // another type does not match.
            if (!(ex is InvalidOperationException))
            {
                return false;
            }
            try
            {
                MethodBase throwingSite = ex.TargetSite;
                return throwingSite != null &&
                       throwingSite.Name == "WndProcHook" &&
                       throwingSite.DeclaringType == typeof(Dispatcher);
            }
            catch
            {
                // TargetSite can throw; fail closed.
                return false;
            }
        }
    }
}
