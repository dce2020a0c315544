/*
 * Sends three tracking events through Mixpanel, flushes, and checks that they reach
 * LanmezaCA_events.log in order, each as its name followed by its arguments separated by tabs.
 */
using System;
using System.IO;
using BA.Tools;
using Xunit;

namespace EvvaTra.Tests
{
    public class MixpanelTests
    {
        [Fact]
        public void EventsReachTheNativeLibraryInOrderWithTheirArguments()
        {
            var events = Path.Combine(Path.GetTempPath(), "LanmezaCA_events.log");
            // Deleting the log first means the file holds only the lines of this run.
            File.Delete(events);

            Mixpanel.TrackInstallationStarts();
            Mixpanel.TrackInstallationEnds("Fail", "Cancelled by user");
            Mixpanel.TrackActOnInstallerScreen("Retry");
            // Flush waits up to ten seconds, so the file is complete before it is read.
            Mixpanel.Flush(TimeSpan.FromSeconds(10));

            Assert.Equal(new[] { "InstallationStarts", "InstallationEnds\tFail\tCancelled by user", "ActOnInstallerScreen\tRetry" },
                File.ReadAllLines(events));
        }
    }
}
