/*
 * Drives BalRetry through start, optional error and end for one package, and checks when the end
 * asks for a retry. The cache and execute types retry on different sets of codes. The package and
 * payload ids must both match the started ones, and the number of retries is capped by the maximum
 * given to BalRetryInitialize.
 */
using BA.Tools;
using WixToolset.BootstrapperApplicationApi;
using Xunit;

namespace EvvaTra.Tests
{
    public class BalRetryTests
    {
        private const int ServiceFailure = -2147023295;   // 1601
        private const int InstallFailure = -2147023293;   // 1603
        private const int AlreadyRunning = -2147023278;   // 1618
        private const int AccessDenied = -2147024891;     // 5

        /// <summary>
        /// Each call re-initializes with a maximum of 3, so no retry count carries over from an
        /// earlier test case.
        /// </summary>
        private static Result EndAfterStart(Enums.BALRETRY_TYPE type, int error, int win32Error = 0)
        {
            BalRetry.BalRetryInitialize(3, 0);
            BalRetry.BalRetryStartPackage(type, "pkg", "payload");
            // A Win32 error is recorded only when given; for the execute type the retry decision
            // for InstallFailure depends on it.
            if (win32Error != 0)
            {
                BalRetry.BalRetryErrorOccurred("pkg", win32Error);
            }
            return BalRetry.BalRetryEndPackage(type, "pkg", "payload", error);
        }

        [Theory]
        [InlineData(AccessDenied, Result.Retry)]
        [InlineData(-2147023294, Result.None)]
        [InlineData(-2145386480, Result.None)]
        [InlineData(-2147024894, Result.None)]
        [InlineData(-2147012889, Result.None)]
        public void CacheFailureIsRetriedExceptForTheListedCodes(int error, Result expected)
        {
            Assert.Equal(expected, EndAfterStart(Enums.BALRETRY_TYPE.CACHE, error));
        }

        /// <summary>
        /// InstallFailure is retried when 1310 was recorded and not when 5 was, so the end consults
        /// the error recorded during the package.
        /// </summary>
        [Theory]
        [InlineData(ServiceFailure, 0, Result.Retry)]
        [InlineData(InstallFailure, 1310, Result.Retry)]
        [InlineData(InstallFailure, 5, Result.None)]
        [InlineData(AlreadyRunning, 0, Result.Retry)]
        [InlineData(AccessDenied, 0, Result.None)]
        public void ExecuteFailureIsRetriedOnlyForItsCodes(int error, int recordedWin32Error, Result expected)
        {
            Assert.Equal(expected, EndAfterStart(Enums.BALRETRY_TYPE.EXECUTE, error, recordedWin32Error));
        }

        [Fact]
        public void SuccessIsNotRetried()
        {
            // The cache slot retries every other code, so only the sign check keeps this from a retry.
            Assert.Equal(Result.None, EndAfterStart(Enums.BALRETRY_TYPE.CACHE, 0));
        }

        /// <summary>
        /// Changing either the package id or the payload id at the end is enough to stop the retry.
        /// </summary>
        [Theory]
        [InlineData("other", "payload")]
        [InlineData("pkg", "other")]
        public void FailureOfAnotherPackageIsNotRetried(string packageId, string payloadId)
        {
            BalRetry.BalRetryInitialize(3, 0);
            BalRetry.BalRetryStartPackage(Enums.BALRETRY_TYPE.CACHE, "pkg", "payload");

            Assert.Equal(Result.None, BalRetry.BalRetryEndPackage(Enums.BALRETRY_TYPE.CACHE, packageId, payloadId, AccessDenied));
        }

        [Fact]
        public void RepeatedStartsCountRetriesUpToTheMaximum()
        {
            BalRetry.BalRetryInitialize(3, 0);
            var results = new Result[4];
            // Four start/end rounds against a maximum of 3: rounds one to three give Retry, and
            // the fourth finds the maximum used up and gives None.
            for (var attempt = 0; attempt < results.Length; attempt++)
            {
                // As MainWindowModel does on ExecutePackageBegin: no payload id.
                BalRetry.BalRetryStartPackage(Enums.BALRETRY_TYPE.EXECUTE, "pkg", "");
                results[attempt] = BalRetry.BalRetryEndPackage(Enums.BALRETRY_TYPE.EXECUTE, "pkg", "", ServiceFailure);
            }

            Assert.Equal(new[] { Result.Retry, Result.Retry, Result.Retry, Result.None }, results);
        }
    }
}
