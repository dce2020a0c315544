/*
 * Checks how MsiBusyInspector names the installation that holds the MSI service: a product code,
 * or the file name of a package, quoted or not. Any other command line is cut to 150 characters.
 * WaitUntilFree gives up at once when its cancel check is true.
 */
using System;
using System.Diagnostics;
using BA.Tools;
using Xunit;

namespace EvvaTra.Tests
{
    public class MsiBusyInspectorTests
    {
        [Theory]
        [InlineData("msiexec.exe /x {12345678-ABCD-1234-ABCD-1234567890AB} /qn", "{12345678-ABCD-1234-ABCD-1234567890AB}")]
        [InlineData("msiexec.exe /i \"C:\\Temp\\My Setup.msi\" /qn", "My Setup.msi")]
        [InlineData("msiexec.exe /i C:\\Temp\\setup.msi /qn", "setup.msi")]
        public void DescribeCommandLineNamesTheProductOrPackage(string commandLine, string expected)
        {
            Assert.Equal(expected, MsiBusyInspector.DescribeCommandLine(commandLine));
        }

        [Fact]
        public void DescribeCommandLineCutsOtherTextTo150Characters()
        {
            var commandLine = "msiexec.exe /qn " + new string('x', 200);

            // No code or package is found, so the text is cut: 146 characters plus "\n..." make
            // 150.
            Assert.Equal(commandLine.Substring(0, 146) + "\n...", MsiBusyInspector.DescribeCommandLine(commandLine));
        }

        [Fact]
        public void WaitUntilFreeReturnsFalseAtOnceWhenCancelled()
        {
            var stopwatch = Stopwatch.StartNew();

            // The cancel callback already returns true, so the call must return false well before
            // the ten-second wait; two seconds is the allowed bound.
            Assert.False(MsiBusyInspector.WaitUntilFree(TimeSpan.FromSeconds(10), () => true));
            Assert.True(stopwatch.Elapsed < TimeSpan.FromSeconds(2));
        }
    }
}
