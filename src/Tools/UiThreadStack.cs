namespace BA.Tools
{
    using System.Diagnostics;
    using System.Linq;
    using System.Threading;
    using Sentry;

    /// <summary>Reads a captured UI-thread stack for a freeze report.</summary>
    internal static class UiThreadStack
    {
        /// <summary>
        /// "Type.Method" of the innermost frame of this program's own code; null when there is no
        /// stack or no such frame.
        /// </summary>
        public static string TopAppFrame(StackTrace stack)
        {
            StackFrame frame = stack?.GetFrames()?.FirstOrDefault(IsAppFrame);
            return frame == null ? null : frame.GetMethod().DeclaringType.FullName + "." + frame.GetMethod().Name;
        }

        /// <summary>
        /// The thread with its frames in Sentry's order, outermost first; this program's own frames
        /// are marked in-app.
        /// </summary>
        public static SentryThread ToSentryThread(StackTrace stack, Thread thread)
        {
            var frames = (stack.GetFrames() ?? new StackFrame[0]).Reverse().Select(frame => new SentryStackFrame
            {
                Module = frame.GetMethod()?.DeclaringType?.FullName,
                Function = frame.GetMethod()?.Name,
                InApp = IsAppFrame(frame)
            });

            return new SentryThread
            {
                Id = thread?.ManagedThreadId,
                Name = thread?.Name,
                Stacktrace = new SentryStackTrace { Frames = frames.ToList() }
            };
        }

        private static bool IsAppFrame(StackFrame frame)
        {
            return frame.GetMethod()?.DeclaringType?.Assembly == typeof(UiThreadStack).Assembly;
        }
    }
}
