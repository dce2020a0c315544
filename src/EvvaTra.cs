/*
 * Runs the installer's UI under the Burn engine. Main hands an instance to
 * ManagedBootstrapperApplication.Run. OnCreate stores the engine and command in static properties.
 * Run sets up crash reporting, builds the model and window on its own thread, starts detection,
 * and pumps the dispatcher until shutdown. The static engine and dispatcher let other classes log
 * through TrackDebug, TrackError, TrackInstallFailure and TrackFreeze. These write to the engine
 * log once an engine is set, and send Sentry reports with the bundle log attached when it exists.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Threading;
using BA.Tools;
using BA.ViewModels;
using BA.Views;
using Microsoft.Win32;
using Sentry;
using WixToolset.BootstrapperApplicationApi;

namespace BA
{
    /// <summary>
    /// The bootstrapper application that Burn runs: it creates the model and the window, runs the
    /// dispatcher until the window closes, and reports to the engine's log and to Sentry.
    /// </summary>
    public class EvvaTra : BootstrapperApplication
    {
        public static IBootstrapperCommand Command { get; private set; }
        public static IEngine BootstrapperEngine { get; private set; }
        /// <summary>
        /// Set at the start of Run to the dispatcher of the thread that builds the window.
        /// TrackFreeze reads its Thread, so it throws a NullReferenceException if it is called
        /// before Run.
        /// </summary>
        public static Dispatcher BootstrapperDispatcher { get; private set; }
        /// <summary>
        /// Gives null until Run stores the window, because casting a null object to MainWindow
        /// yields null.
        /// </summary>
        public static MainWindow EvvaTraView => (MainWindow)_view;

        /// <summary>
        /// The window, held as an object so that this class, which Mixpanel and the other tools
        /// call, also loads where WPF is missing (the tests run under Mono).
        /// </summary>
        private static object _view;

        /// <summary>
        /// WPF objects such as the window and its dispatcher need a single-threaded apartment.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            ManagedBootstrapperApplication.Run(new EvvaTra());
        }

        protected override void OnCreate(IEngine engine, IBootstrapperCommand command)
        {
            BootstrapperEngine = engine;
            // Stored before Run, which reads Command.Display to decide whether the window is
            // shown.
            Command = command;
        }

        protected override void Run()
        {
            // Sentry starts before anything else so that failures in the prewarm and window
            // creation are reported. The browser lookup is handed over as a method, not as a
            // computed name.
            var sentry = SentryReporter.Init(GetDefaultBrowserName);
            BootstrapperDispatcher = Dispatcher.CurrentDispatcher;
            BootstrapperDispatcher.UnhandledException += (sender, e) =>
            {
                // A reentrancy hit while the prewarm runs is expected and not a crash.
                if (AutomationPeerPrewarm.TryHandleReentrancy(e.Exception))
                {
                    e.Handled = true;
                    return;
                }
                // e.Handled stays false here, so after being reported the exception still
                // propagates out of Dispatcher.Run.
                SentryReporter.CaptureCrash(e.Exception, "dispatcher", LogAttachments(), CrashDiagnostics.Collect("dispatcher"));
            };
            // ExceptionObject need not be an Exception; the as cast then passes null.
            AppDomain.CurrentDomain.UnhandledException += (sender, e) =>
                SentryReporter.CaptureCrash(e.ExceptionObject as Exception, "appdomain", LogAttachments(), CrashDiagnostics.Collect("appdomain"));

            var prewarm = AutomationPeerPrewarm.Run();
            SentryReporter.SetRunContext(AutomationPeerPrewarm.TagName, prewarm.Succeeded ? "ok" : "failed", AutomationPeerPrewarm.DurationExtraName, prewarm.ElapsedMs);
            // This second call sets no tag, only the count of suppressed reentrancy hits under its
            // own extra name.
            SentryReporter.SetRunContext(null, null, AutomationPeerPrewarm.ReentrancyExtraName, prewarm.SuppressedReentrancy);
            if (!prewarm.Succeeded)
            {
                SentryReporter.CaptureTaggedException(prewarm.Error, AutomationPeerPrewarm.TagName, "failed", LogAttachments());
            }

            var model = new MainWindowModel(this);
            var view = new MainWindow(model);
            _view = view;
            // With Display None or Embedded, the window is built but never shown. Dispatcher.Run
            // still pumps, and Run returns only once the dispatcher shuts down, as the window's
            // Closed handler does.
            if (Command.Display == Display.Full || Command.Display == Display.Passive)
            {
                view.Show();
            }
            var watchdog = new UiFreezeWatchdog(BootstrapperDispatcher, TimeSpan.FromSeconds(5));
            watchdog.Start();
            // Detect starts the engine's work. Dispatcher.Run then blocks this thread until
            // shutdown, and everything below runs only after that.
            BootstrapperEngine.Detect();
            Dispatcher.Run();

            watchdog.Stop();
            model.ReportIfInstallationFailed();
            // Analytics get three seconds to flush before Sentry shuts down. The installer data is
            // deleted only after Sentry is shut down, and only for an uninstall.
            Mixpanel.Flush(TimeSpan.FromSeconds(3));
            SentryReporter.Shutdown(sentry);
            if (model.IsUninstalled)
            {
                SentryReporter.DeleteInstallerData();
            }
            // Quit comes last and reports the model's apply status to the engine.
            BootstrapperEngine.Quit(model.ApplyStatus);
        }

        public static void TrackDebug(string message)
        {
            // Before OnCreate sets the engine, the null check skips the log and only the Sentry
            // breadcrumb is recorded.
            BootstrapperEngine?.Log(LogLevel.Standard, message);
            SentryReporter.AddBreadcrumb(message);
        }

        public static void TrackError(string message)
        {
            BootstrapperEngine?.Log(LogLevel.Error, message);
            SentryReporter.CaptureMessage(message, SentryLevel.Error, false, LogAttachments());
        }

        public static void TrackError(Exception exception)
        {
            // The exception must not be null, since ToString is called on it before anything else.
            BootstrapperEngine?.Log(LogLevel.Error, exception.ToString());
            SentryReporter.CaptureException(exception, false, LogAttachments());
        }

        internal static void TrackInstallFailure(InstallFailureReport report)
        {
            SentryReporter.CaptureInstallFailure(report, LogAttachments());
        }

        public static void TrackFreeze(TimeSpan unresponsive)
        {
            var uiThread = BootstrapperDispatcher.Thread;
            // The cast truncates the duration to whole milliseconds; for example, 5234.7 ms is
            // sent as 5234.
            SentryReporter.CaptureFreeze((long)unresponsive.TotalMilliseconds, uiThread, CaptureStack(uiThread), LogAttachments());
        }

        /// <summary>
        /// The stack of another thread, read while it is suspended; null when that fails.
        /// </summary>
        private static StackTrace CaptureStack(Thread thread)
        {
#pragma warning disable 618 // Suspend and Resume are the only way to read another thread's stack on .NET Framework.
            // Any exception from Suspend, the trace or Resume gives null. One example is a
            // ThreadStateException when the thread is not running.
            try
            {
                thread.Suspend();
                try
                {
                    // Reading another thread's stack requires that thread to be suspended. The
                    // false argument skips file and line information.
                    return new StackTrace(thread, false);
                }
                finally
                {
                    // Resume runs even when the trace fails, so the UI thread is not left
                    // suspended.
                    thread.Resume();
                }
            }
            catch
            {
                return null;
            }
#pragma warning restore 618
        }

        /// <summary>
        /// The engine's log file, when it exists.
        /// </summary>
        private static IEnumerable<string> LogAttachments()
        {
            try
            {
                // File.Exists returns false for a null path, so a missing engine or variable also
                // gives null. The report is then sent without an attachment.
                var log = BootstrapperEngine?.GetVariableString("WixBundleLog");
                return File.Exists(log) ? new[] { log } : null;
            }
            catch
            {
                return null;
            }
        }

        private static string GetDefaultBrowserName()
        {
            using (var choice = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\Shell\Associations\UrlAssociations\http\UserChoice"))
            {
                var progId = choice?.GetValue("ProgId") as string;
                using (var application = progId == null ? null : Registry.ClassesRoot.OpenSubKey(progId + @"\Application"))
                {
                    // Falls back from the handler's ApplicationName to its ProgId, and then to
                    // "Unknown" when the user has no http choice recorded.
                    return application?.GetValue("ApplicationName") as string ?? progId ?? "Unknown";
                }
            }
        }
    }
}
