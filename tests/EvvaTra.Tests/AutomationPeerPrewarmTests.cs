/*
 * Checks the result that AutomationPeerPrewarm.Run gives: a warm-up that throws ends as a failed
 * result holding that same exception. A reentrancy error raised from a method of the test's own
 * type is neither handled nor counted, even though the method has WPF's name.
 */
using System;
using System.Runtime.CompilerServices;
using BA.Tools;
using Xunit;

namespace EvvaTra.Tests
{
    public class AutomationPeerPrewarmTests
    {
        [Fact]
        public void ThrowingWarmUpGivesAFailedResultHoldingItsError()
        {
            var error = new TypeInitializationException("System.Windows.Automation.Peers.AutomationPeer", null);

            // Run must catch what the warm-up throws: the test gets a result back instead of an
            // exception.
            var result = AutomationPeerPrewarm.Run(() => throw error);

            Assert.False(result.Succeeded);
            Assert.Same(error, result.Error);
        }

        [Fact]
        public void ReentrancyFromAnotherTypeIsNeitherHandledNorCountedDuringAPrewarm()
        {
            Exception error = null;
            var handled = true;

            var result = AutomationPeerPrewarm.Run(() =>
            {
                try
                {
                    WndProcHook();
                }
                catch (InvalidOperationException ex)
                {
                    error = ex;
                    handled = AutomationPeerPrewarm.TryHandleReentrancy(ex);
                }
            });

            // The name matches the WPF frame, so only the declaring type check can turn it down.
            Assert.Equal(nameof(WndProcHook), error.TargetSite.Name);
            Assert.False(handled);
            Assert.Equal(0, result.SuppressedReentrancy);
        }

        /// <summary>
        /// NoInlining keeps WndProcHook as a frame of its own, so the exception's TargetSite is
        /// this method, declared by the test class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void WndProcHook()
        {
            throw new InvalidOperationException("Dispatcher processing has been suspended.");
        }
    }
}
