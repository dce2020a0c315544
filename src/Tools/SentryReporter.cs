/*
 * Wraps the Sentry SDK so that every reporting call does nothing until Init succeeds and no
 * reporting failure ever reaches the caller. Init configures the SDK with an on-disk cache under
 * the installer data folder and a BeforeSend hook. The SDK's own SampleRate is 1.0, and ShouldSend
 * does the actual sampling, keeping events tagged sample.always, unhandled-mechanism exceptions
 * and Fatal events, and keeping about a fifth of the rest. CaptureCrash marks the run as crashed,
 * which Shutdown turns into an abnormal session end and which UiFreezeWatchdog reads to stop.
 * Callers run Init first, then captures, then Shutdown with the value Init returned.
 */
namespace BA.Tools
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Threading;
    using Sentry;
    using Sentry.Protocol;

    /// <summary>Crash and installation-failure reporting via the embedded Sentry runtime.</summary>
    internal static class SentryReporter
    {
        private const string Dsn = "https://PUBLIC_KEY_PLACEHOLDER@o0.ingest.sentry.io/0";
        /// <summary>
        /// Chance that an event with none of the always-send markers is still kept.
        /// </summary>
        private const double DefaultSampleRate = 0.2;
        /// <summary>
        /// A value of "true" on this tag makes ShouldSend keep the event without sampling.
        /// </summary>
        private const string AlwaysSendTag = "sample.always";
        private const int MaxCachedEvents = 30;
        /// <summary>
        /// Only CaptureFreeze increments _freezeReports and nothing resets it, so this caps freeze
        /// events for the whole process.
        /// </summary>
        private const int MaxFreezeReportsPerRun = 3;

        private static int _freezeReports;
        /// <summary>
        /// Volatile so a change made on one thread is seen by the watchdog and other callers
        /// without a lock.
        /// </summary>
        private static volatile bool _enabled;
        /// <summary>
        /// Set by CaptureCrash even when reporting is off, so HasCrashed reflects any crash.
        /// </summary>
        private static volatile bool _crashed;

        public static bool HasCrashed { get => _crashed; }

        public static IDisposable Init(Func<string> browserNameProvider)
        {
            try
            {
                IDisposable sdk = SentrySdk.Init(options =>
                {
                    options.Dsn = Dsn;
                    options.AutoSessionTracking = true;
                    options.IsGlobalModeEnabled = true;
                    // Keeps every event at the SDK level so that always-send events are never
                    // dropped before BeforeSend decides.
                    options.SampleRate = 1.0f;
                    options.Environment = "production";
                    options.Release = "installer-windows@" + Assembly.GetExecutingAssembly().GetName().Version.ToString(4);

                    string cacheDirectory = GetCacheDirectory();
                    // If the folder could not be created, the cache options are left unset.
                    if ( cacheDirectory != null )
                    {
                        options.CacheDirectoryPath = cacheDirectory;
                        options.MaxCacheItems = MaxCachedEvents;
                        // Zero keeps Init from waiting for older cached events to flush at
                        // startup.
                        options.InitCacheFlushTimeout = TimeSpan.Zero;
                    }

                    options.ShutdownTimeout = TimeSpan.FromSeconds(2);
                    options.SetBeforeSend(BeforeSend);
                });

                // Set only after SentrySdk.Init returns; if anything in this try throws, the flag
                // ends up false, null is returned and every other method returns early.
                _enabled = true;

                SentrySdk.ConfigureScope(scope =>
                {
                    // SafeCall turns a null or throwing provider into "Unknown".
                    scope.Contexts["browser"] = new { Name = SafeCall(browserNameProvider, "Unknown") };
                });

                return sdk;
            }
            catch
            {
                _enabled = false;
                return null;
            }
        }

        public static void Shutdown(IDisposable sdk)
        {
            // Only a run that went through CaptureCrash ends its session as abnormal.
            if ( _enabled && _crashed )
            {
                try
                {
                    SentrySdk.EndSession(SessionEndStatus.Abnormal);
                }
                catch
                {
                }
            }

            try
            {
                sdk?.Dispose();
            }
            catch
            {
            }

            // After this every method does nothing until Init succeeds again.
            _enabled = false;
        }

        /// <summary>
        /// Removes the whole installer data folder, including the Sentry cache under it, and
        /// ignores any failure.
        /// </summary>
        public static void DeleteInstallerData()
        {
            try
            {
                string dataDirectory = GetInstallerDataDirectory();
                if ( Directory.Exists(dataDirectory) )
                {
                    Directory.Delete(dataDirectory, true);
                }
            }
            catch
            {
            }
        }

        public static void AddBreadcrumb(string message)
        {
            if ( !_enabled )
            {
                return;
            }

            try
            {
                SentrySdk.AddBreadcrumb(message);
            }
            catch
            {
            }
        }

        /// <summary>
        /// A null exception is ignored; alwaysSend adds the tag that skips sampling.
        /// </summary>
        public static void CaptureException(Exception ex, bool alwaysSend, IEnumerable<string> attachments)
        {
            if ( !_enabled || ex == null )
            {
                return;
            }

            try
            {
                SentrySdk.CaptureException(ex, scope =>
                {
                    if ( alwaysSend )
                    {
                        scope.SetTag(AlwaysSendTag, "true");
                    }

                    AddAttachments(scope, attachments);
                });
            }
            catch
            {
            }
        }

        public static void CaptureMessage(string message, SentryLevel level, bool alwaysSend, IEnumerable<string> attachments)
        {
            if ( !_enabled || string.IsNullOrEmpty(message) )
            {
                return;
            }

            try
            {
                SentrySdk.CaptureMessage(message, scope =>
                {
                    if ( alwaysSend )
                    {
                        scope.SetTag(AlwaysSendTag, "true");
                    }

                    AddAttachments(scope, attachments);
                }, level);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Either half is skipped when its key is null; with global mode the values stay on the
        /// shared scope and appear on later events.
        /// </summary>
        public static void SetRunContext(string tag, string tagValue, string extra, object extraValue)
        {
            if ( !_enabled )
            {
                return;
            }

            try
            {
                SentrySdk.ConfigureScope(scope =>
                {
                    if ( tag != null )
                    {
                        scope.SetTag(tag, tagValue);
                    }

                    if ( extra != null )
                    {
                        scope.SetExtra(extra, extraValue);
                    }
                });
            }
            catch
            {
            }
        }

        /// <summary>
        /// Always bypasses sampling, unlike CaptureException, and adds one extra tag when tag is
        /// not null.
        /// </summary>
        public static void CaptureTaggedException(Exception ex, string tag, string tagValue, IEnumerable<string> attachments)
        {
            if ( !_enabled || ex == null )
            {
                return;
            }

            try
            {
                SentrySdk.CaptureException(ex, scope =>
                {
                    scope.SetTag(AlwaysSendTag, "true");

                    if ( tag != null )
                    {
                        scope.SetTag(tag, tagValue);
                    }

                    AddAttachments(scope, attachments);
                });
            }
            catch
            {
            }
        }

        public static void CaptureCrash(Exception ex, string source, IEnumerable<string> attachments,
            CrashDiagnostics.Result diagnostics = null)
        {
            // Set before the enabled check, so HasCrashed turns true even when Sentry never
            // started.
            _crashed = true;

            if ( !_enabled || ex == null )
            {
                return;
            }

            try
            {
                // Names the WPF dispatcher as the mechanism that caught the exception.
                ex.SetSentryMechanism("WPF.Dispatcher.UnhandledException",
                    "Unhandled exception on the WPF dispatcher", false, true);

                SentrySdk.CaptureException(ex, scope =>
                {
                    scope.SetTag(AlwaysSendTag, "true");
                    scope.SetTag("crash.source", source);

                    if ( diagnostics != null )
                    {
                        foreach ( KeyValuePair<string, object> extra in diagnostics.Extras )
                        {
                            scope.SetExtra(extra.Key, extra.Value);
                        }

                        if ( diagnostics.ModulesAttachment != null )
                        {
                            scope.AddAttachment(diagnostics.ModulesAttachment, CrashDiagnostics.ModulesAttachmentName, AttachmentType.Default, "text/plain");
                        }
                    }

                    AddAttachments(scope, attachments);
                });

                // Waits up to three seconds so the crash event is sent or cached before the caller
                // goes on.
                SentrySdk.Flush(TimeSpan.FromSeconds(3));
            }
            catch
            {
            }
        }

        public static void CaptureFreeze(long unresponsiveMs, Thread uiThread, StackTrace uiStack, IEnumerable<string> attachments)
        {
            if ( !_enabled )
            {
                return;
            }

            // The count rises before the check: calls 1 to 3 report and every later call returns
            // here.
            if ( Interlocked.Increment(ref _freezeReports) > MaxFreezeReportsPerRun )
            {
                return;
            }

            try
            {
                // Falls back to "no-stack" without a stack and "no-app-frame" when TopAppFrame
                // finds no frame of its own.
                string topFrame = UiThreadStack.TopAppFrame(uiStack) ?? (uiStack != null ? "no-app-frame" : "no-stack");

                // The fingerprint includes the top frame, so freezes at different code sites group
                // as separate issues.
                SentryEvent evt = new SentryEvent
                {
                    Message = "EvvaTra UI freeze",
                    Level = SentryLevel.Error,
                    Fingerprint = new[] { "evvatra-ui-freeze", topFrame }
                };

                evt.SetTag(AlwaysSendTag, "true");
                evt.SetTag("ui.freeze", "true");
                evt.SetTag("ui.top_frame", CrashDiagnostics.Truncate(topFrame, 200));
                evt.SetExtra("unresponsive_ms", unresponsiveMs);

                if ( uiStack != null )
                {
                    // The UI thread's stack goes in both as a Sentry thread and, in full text, as
                    // an extra.
                    evt.SentryThreads = new[] { UiThreadStack.ToSentryThread(uiStack, uiThread) };
                    evt.SetExtra(CrashDiagnostics.UiThreadStackKey, uiStack.ToString());
                }

                SentrySdk.CaptureEvent(evt, scope => AddAttachments(scope, attachments));
            }
            catch
            {
            }
        }

        public static void CaptureInstallFailure(InstallFailureReport report, IEnumerable<string> attachments)
        {
            if ( !_enabled || report == null )
            {
                return;
            }

            try
            {
                SentrySdk.CaptureEvent(BuildInstallFailureEvent(report), scope => AddAttachments(scope, attachments));
            }
            catch
            {
            }
        }

        private static SentryEvent BuildInstallFailureEvent(InstallFailureReport report)
        {
            // A report without context uses whatever the shared context holds at this moment.
            InstallFailureSnapshot ctx = report.Context ?? InstallFailureContext.Snapshot();

            string phase = ctx.FailedPhase ?? "apply";
            string package = ctx.FailedPackageId ?? ctx.LastErrorPackageId ?? "-";
            // Takes the first nonzero value of ApplyStatus, FailedStatus and ApplyHResult: with
            // ApplyStatus 0 and FailedStatus 5 the status is 5, shown as "0x00000005".
            int status = report.ApplyStatus != 0 ? report.ApplyStatus : ctx.FailedStatus != 0 ? ctx.FailedStatus : report.ApplyHResult;
            string statusHex = ToHex(status);
            // Keeps the low 16 bits: 0x80070020 gives 0x20, so the tag reads "32".
            int win32 = status & 0xFFFF;
            // A zero code is written as "none" in the message and fingerprint.
            string burnError = ctx.LastErrorCode == 0 ? "none" : ctx.LastErrorCode.ToString();

            // Each combination of phase, status, package and burn error forms its own issue group.
            SentryEvent evt = new SentryEvent
            {
                Message = "Installation failed: " + phase + " " + statusHex + " (" + package + ") [" + burnError + "]",
                Level = SentryLevel.Error,
                Fingerprint = new[] { "install-failed", phase, statusHex, package, burnError }
            };

            evt.SetTag(AlwaysSendTag, "true");
            evt.SetTag("install.phase", phase);
            evt.SetTag("install.hresult", statusHex);
            evt.SetTag("install.win32_code", win32.ToString());
            evt.SetTag("install.package", package);
            evt.SetTag("install.action", report.Action ?? "Unknown");
            evt.SetTag("install.display", report.Display ?? "Unknown");
            evt.SetTag("install.attempt", report.Attempt.ToString());
            evt.SetTag("install.rollback", ctx.IsRollback ? "true" : "false");

            if ( ctx.LastErrorCode != 0 )
            {
                evt.SetTag("install.error_code", ctx.LastErrorCode.ToString());
            }

            if ( !string.IsNullOrEmpty(ctx.LastErrorType) )
            {
                evt.SetTag("install.error_type", ctx.LastErrorType);
            }

            if ( !string.IsNullOrEmpty(ctx.Restart) )
            {
                evt.SetTag("install.restart", ctx.Restart);
            }

            if ( !string.IsNullOrEmpty(ctx.Reason) )
            {
                evt.SetTag("install.reason", ctx.Reason);
            }

            if ( !string.IsNullOrEmpty(ctx.MsiBusyBy) )
            {
                evt.SetTag("msi.busy_by", ctx.MsiBusyBy);
                evt.SetTag("msi.busy_retries", ctx.MsiBusyRetries.ToString());
            }

            if ( report.CachePathRedirected.HasValue )
            {
                evt.SetTag("fs.cache_redirected", report.CachePathRedirected.Value ? "true" : "false");
            }

            // Null lists become empty arrays; other null values are passed as they are.
            var contextData = new Dictionary<string, object>
            {
                ["apply_status"] = report.ApplyStatus,
                ["apply_hresult"] = report.ApplyHResult,
                ["failed_status"] = ctx.FailedStatus,
                ["status_message"] = report.StatusMessage,
                ["ui_error_message"] = report.UiErrorMessage,
                ["burn_error_message"] = ctx.LastErrorMessage,
                ["burn_error_package"] = ctx.LastErrorPackageId,
                ["msi_errors"] = ctx.MsiErrors,
                ["msi_busy_by"] = ctx.MsiBusyBy,
                ["antivirus"] = report.Antivirus ?? new string[0],
                ["cache_paths"] = report.CachePaths ?? new string[0]
            };

            evt.Contexts["install"] = contextData;
            return evt;
        }

        private static SentryEvent BeforeSend(SentryEvent @event, SentryHint hint)
        {
            try
            {
                // Returning null tells the SDK to drop the event.
                if ( !ShouldSend(@event) )
                {
                    return null;
                }

                if ( (@event.Fingerprint == null || @event.Fingerprint.Count == 0) &&
                     @event.Exception == null &&
                     @event.Message?.Message != null )
                {
                    // Keep unrelated logical messages from falling into one issue group.
                    @event.SetFingerprint(new[] { "{{ default }}", @event.Message.Message });
                }
            }
            catch
            {
                // Diagnostics must never break the installer.
            }

            return @event;
        }

        private static bool ShouldSend(SentryEvent @event)
        {
            string always;
            // Only the exact string "true" counts.
            if ( @event.Tags != null && @event.Tags.TryGetValue(AlwaysSendTag, out always) && always == "true" )
            {
                return true;
            }

            if ( @event.SentryExceptions != null &&
                 @event.SentryExceptions.Any(e => e.Mechanism != null && e.Mechanism.Handled == false) )
            {
                return true;
            }

            if ( @event.Level == SentryLevel.Fatal )
            {
                return true;
            }

            // NextDouble returns a value in [0, 1), so a value below 0.2 keeps the event about one
            // time in five.
            lock ( RandomLocker )
            {
                return SamplingRandom.NextDouble() < DefaultSampleRate;
            }
        }

        /// <summary>
        /// The loop is inside one try, so an attachment that fails to add stops the ones after it.
        /// </summary>
        private static void AddAttachments(Scope scope, IEnumerable<string> attachments)
        {
            if ( attachments == null )
            {
                return;
            }

            try
            {
                foreach ( string file in attachments )
                {
                    scope.AddAttachment(file, AttachmentType.Default);
                }
            }
            catch
            {
            }
        }

        private static string GetInstallerDataDirectory()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "LanmezaInstaller");
        }

        private static string GetCacheDirectory()
        {
            try
            {
                string cache = Path.Combine(GetInstallerDataDirectory(), "SentryCache");
                // Creating an existing folder does nothing; any failure returns null and leaves
                // the cache options off.
                Directory.CreateDirectory(cache);
                return cache;
            }
            catch
            {
                return null;
            }
        }

        private static string ToHex(int status)
        {
            // The unchecked cast keeps the bit pattern: -1 gives "0xFFFFFFFF" and 5 gives
            // "0x00000005".
            return "0x" + unchecked((uint)status).ToString("X8");
        }

        private static T SafeCall<T>(Func<T> func, T fallback)
        {
            try
            {
                // A null function or one that throws yields the fallback.
                return func != null ? func() : fallback;
            }
            catch
            {
                return fallback;
            }
        }

        // Random is not thread-safe, and BeforeSend can run on different threads.
        private static readonly object RandomLocker = new object();
        private static readonly Random SamplingRandom = new Random();
    }
}
