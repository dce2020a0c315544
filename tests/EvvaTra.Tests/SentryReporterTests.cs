/*
 * Checks that a freeze report, built from a stack captured inside AutomationPeerPrewarm.Run, names
 * that method as its top frame.
 */
using System.Diagnostics;
using System.Threading;
using BA.Tools;
using Xunit;

namespace EvvaTra.Tests
{
    public class SentryReporterTests
    {
        [Fact]
        public void FreezeReportNamesTheInnermostFrameOfTheProgram()
        {
            SentryCache.Start();
            StackTrace stack = null;
            // The warm-up runs inside AutomationPeerPrewarm.Run, a frame of this program.
            AutomationPeerPrewarm.Run(() => stack = new StackTrace());

            SentryReporter.CaptureFreeze(6000, Thread.CurrentThread, stack, null);

            // The event is found by its title, and its ui.top_frame tag must hold the fully
            // qualified method name.
            Assert.Equal("BA.Tools.AutomationPeerPrewarm.Run", SentryCache.Event("EvvaTra UI freeze").Tag("ui.top_frame"));
        }
    }
}
