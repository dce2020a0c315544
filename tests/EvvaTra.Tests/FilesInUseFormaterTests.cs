/*
 * Checks that FormatFileInUseList pairs each file with its process id, whether the id comes before
 * or after the name or sits in "Process N" text. A file without an id gets the key -1, and a later
 * file with the same key replaces the earlier one: "no id" then "none" leave -1=b.exe, and two
 * files with Process 7 leave d.exe.
 */
using System.Linq;
using BA.Tools;
using Xunit;

namespace EvvaTra.Tests
{
    public class FilesInUseFormaterTests
    {
        [Theory]
        [InlineData(new[] { "12", "a.exe", "34", "b.exe" }, "12=a.exe;34=b.exe")]
        [InlineData(new[] { "a.exe", "12", "b.exe", "34" }, "12=a.exe;34=b.exe")]
        [InlineData(new[] { "a.exe", "Process 12 (a)", "b.exe", "no id" }, "-1=b.exe;12=a.exe")]
        [InlineData(new[] { "a.exe", "no id", "b.exe", "none", "c.exe", "Process 7", "d.exe", "Process 7" }, "-1=b.exe;7=d.exe")]
        [InlineData(new string[0], "")]
        public void MapsPidsToFilesInEachLayout(string[] files, string expected)
        {
            var map = FilesInUseFormater.FormatFileInUseList(files);

            // Sorting by key makes the joined text independent of the map's order.
            Assert.Equal(expected, string.Join(";", map.OrderBy(p => p.Key).Select(p => p.Key + "=" + p.Value)));
        }
    }
}
