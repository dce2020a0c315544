using System;
using System.IO;
using System.Linq;
using BA.Tools;
using Xunit;

namespace EvvaTra.Tests
{
    public class PathDiagnosticsTests
    {
        [Theory]
        [InlineData("{C0FFEE00-0000-0000-0000-000000000000}v1.0.0", 3)]
        [InlineData(null, 2)]
        public void PackageCachePathsEndInTheNamedPackageFolder(string folderName, int count)
        {
            var local = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            var cache = Path.Combine(local, "Package Cache");

            var expected = new[] { local, cache, Path.Combine(cache, folderName ?? "") }.Take(count);
            Assert.Equal(expected, PathDiagnostics.GetPackageCachePaths(folderName));
        }

        [Fact]
        public void DescribeGivesALinePerPathAndFlagsOnlyReportedRedirections()
        {
            var missing = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            var relative = "missing-" + Guid.NewGuid();

            var lines = PathDiagnostics.Describe(new[] { missing, relative, "bad\0path" }, out var redirected);

            Assert.StartsWith(missing + ": drive=", lines[0]);
            Assert.EndsWith(", missing", lines[0]);
            // A relative path has no drive details, and a path that throws does not count, so only
            // the first line can flag a redirection: anything beyond a fixed drive.
            Assert.Equal(lines[0] != missing + ": drive=Fixed, missing", redirected);
            Assert.Equal(new[] { relative + ": missing", "bad\0path: ArgumentException" }, lines.Skip(1));
        }
    }
}
