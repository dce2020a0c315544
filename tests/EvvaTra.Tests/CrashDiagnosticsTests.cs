/*
 * Tests the helpers CrashDiagnostics uses to build a crash report: masking the user profile in
 * paths and in text, leaving out Windows modules, and cutting long text. It then checks that a
 * captured crash reaches the Sentry disk cache with its source tag and a modules attachment.
 */
using System;
using BA.Tools;
using Xunit;

namespace EvvaTra.Tests
{
    public class CrashDiagnosticsTests
    {
        [Fact]
        public void MaskUserProfileMasksOnlyOnAFolderBoundary()
        {
            // The profile is matched case-insensitively and only as a whole folder: "abc" does not
            // start with the folder "ab\".
            var masked = CrashDiagnostics.MaskUserProfile(new[] { @"C:\Users\ab\App\x.dll", @"c:\users\AB\y.dll", @"C:\Users\abc\x.dll" }, @"C:\Users\ab\");

            Assert.Equal(new[] { @"%USERPROFILE%\App\x.dll", @"%USERPROFILE%\y.dll", @"C:\Users\abc\x.dll" }, masked);
        }

        [Fact]
        public void MaskUserProfileInTextMasksEveryOccurrence()
        {
            // In free text the profile has no trailing separator, so "C:\Users\abc" also becomes
            // "%USERPROFILE%c"; every occurrence is replaced, whatever its case.
            var masked = CrashDiagnostics.MaskUserProfileInText(@"C:\Users\ab\AppData: drive=Fixed; c:\users\AB; C:\Users\abc", @"C:\Users\ab");

            Assert.Equal(@"%USERPROFILE%\AppData: drive=Fixed; %USERPROFILE%; %USERPROFILE%c", masked);
        }

        [Fact]
        public void ExcludeSystemModulesLeavesOutModulesUnderTheWindowsFolder()
        {
            // C:\WindowsApps shares the prefix but is not under the Windows folder, so it is kept.
            var modules = CrashDiagnostics.ExcludeSystemModules(new[] { @"C:\Windows\System32\a.dll", @"c:\WINDOWS\b.dll", @"C:\App\c.dll", @"C:\WindowsApps\d.dll" }, @"C:\Windows");

            Assert.Equal(new[] { @"C:\App\c.dll", @"C:\WindowsApps\d.dll" }, modules);
        }

        [Theory]
        [InlineData("abcdefghijklmnop", "abcdef\n...")]
        [InlineData("abcdefghij", "abcdefghij")]
        public void TruncateKeepsTheTextWithinTheMaximum(string value, string expected)
        {
            // Maximum 10: sixteen characters become six kept plus "\n...", ten in all; exactly ten
            // characters stay whole.
            Assert.Equal(expected, CrashDiagnostics.Truncate(value, 10));
        }

        [Fact]
        public void CrashEventCarriesItsSourceAndTheModulesAttachment()
        {
            // SentryCache starts the SDK once, so the unique marker is what picks this test's
            // event out of the shared cache.
            SentryCache.Start();
            var marker = "crash-" + Guid.NewGuid();

            SentryReporter.CaptureCrash(new InvalidOperationException(marker), "dispatcher", null, CrashDiagnostics.Collect("dispatcher"));

            Assert.Equal("dispatcher", SentryCache.Event(marker).Tag("crash.source"));
            // The attachment travels in the event's envelope as an item of its own.
            Assert.Contains(SentryCache.Envelope(marker), line => line.StartsWith("{\"type\":\"attachment\"") && line.Contains("\"filename\":\"modules.txt\""));
        }
    }
}
