/*
 * Records failures, errors and MSI details in the static InstallFailureContext, captures a report
 * from a snapshot, and reads the tags of the cached Sentry event. The first failure recorded is
 * the one reported, Reset clears every detail, and the list of MSI errors is capped in length and
 * count.
 */
using System;
using System.Linq;
using BA.Tools;
using Xunit;

namespace EvvaTra.Tests
{
    public class InstallFailureTests
    {
        /// <summary>
        /// The snapshot is taken when Capture runs, so only what was recorded before the call
        /// reaches the event.
        /// </summary>
        private static void Capture(int applyStatus, int attempt)
        {
            // As MainWindowModel.ReportIfInstallationFailed does: a snapshot taken before the report.
            SentryReporter.CaptureInstallFailure(new InstallFailureReport
            {
                Context = InstallFailureContext.Snapshot(),
                Attempt = attempt,
                ApplyStatus = applyStatus
            }, null);
        }

        [Fact]
        public void EventCarriesTheFirstFailureAndItsDetailsAsTags()
        {
            SentryCache.Start();
            // The context is static and shared between tests, so each test resets it before
            // recording.
            InstallFailureContext.Reset();
            var package = "first-" + Guid.NewGuid();
            InstallFailureContext.RecordFailure("cache", package, -2147024891);
            // A second failure is recorded after the first; the tags below still name "cache" and
            // the first package.
            InstallFailureContext.RecordFailure("execute", "second", -2147023293);
            InstallFailureContext.RecordError(1603, "Windows", package, "Fatal error");
            InstallFailureContext.RecordMsiBusy("inprogress:Other.msi", 1);

            Capture(-2147024891, 2);

            // The package name holds a new GUID, so it finds this event among the events cached by
            // other tests.
            var sentryEvent = SentryCache.Event(package);
            Assert.Equal("cache", sentryEvent.Tag("install.phase"));
            // The status is shown as eight hex digits: -2147024891 is 0x80070005 as an unsigned
            // 32-bit value.
            Assert.Equal("0x80070005", sentryEvent.Tag("install.hresult"));
            Assert.Equal(package, sentryEvent.Tag("install.package"));
            Assert.Equal("2", sentryEvent.Tag("install.attempt"));
            Assert.Equal("1603", sentryEvent.Tag("install.error_code"));
            Assert.Equal("inprogress:Other.msi", sentryEvent.Tag("msi.busy_by"));
        }

        [Fact]
        public void ResetClearsTheFailureAndItsDetails()
        {
            SentryCache.Start();
            InstallFailureContext.Reset();
            InstallFailureContext.RecordFailure("execute", "old", -2147023293);
            InstallFailureContext.RecordError(1603, "Windows", "old", "Fatal error");
            InstallFailureContext.RecordMsiError("Error 1603");
            InstallFailureContext.RecordMsiBusy("system", 1);

            // This second Reset drops the error code, the MSI error and the busy owner recorded
            // above, so the event holds only the detect failure.
            InstallFailureContext.Reset();
            var package = "after-reset-" + Guid.NewGuid();
            InstallFailureContext.RecordFailure("detect", package, -2147024891);
            Capture(-2147024891, 1);

            var sentryEvent = SentryCache.Event(package);
            Assert.Equal("detect", sentryEvent.Tag("install.phase"));
            Assert.Null(sentryEvent.Tag("install.error_code"));
            Assert.Null(sentryEvent.Tag("msi.busy_by"));
            Assert.Empty(InstallFailureContext.Snapshot().MsiErrors);
        }

        [Fact]
        public void KeepsFiveMsiErrorsCutTo1024Characters()
        {
            InstallFailureContext.Reset();
            // The first error has 1500 characters; it is kept as its first 1024 followed by an
            // ellipsis.
            InstallFailureContext.RecordMsiError(new string('x', 1500));
            // Five more errors make six in all; only the first five are kept, so "Error 6" is
            // dropped.
            for (var i = 2; i <= 6; i++)
            {
                InstallFailureContext.RecordMsiError("Error " + i);
            }

            var errors = InstallFailureContext.Snapshot().MsiErrors;

            Assert.Equal(new string('x', 1024) + "…", errors[0]);
            Assert.Equal(new[] { "Error 2", "Error 3", "Error 4", "Error 5" }, errors.Skip(1));
        }
    }
}
