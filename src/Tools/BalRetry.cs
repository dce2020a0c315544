/*
 * Decides whether a failed package should be retried. It keeps one retry record for cache work and
 * one for execute work in a static two-slot array indexed by the retry type. BalRetryInitialize
 * must run first. Each attempt is bracketed: BalRetryStartPackage opens or re-enters the record,
 * BalRetryErrorOccurred may note an underlying error code, and BalRetryEndPackage turns the final
 * error, the retry count and the noted code into Retry or None.
 */
namespace BA.Tools
{
    public class BalRetry
    {
        /// <summary>
        /// Slot elements stay null until BalRetryInitialize runs, so calls made before it
        /// dereference null. The retry type's integer value is used directly as the index into this
        /// two-slot array.
        /// </summary>
        private static BALRETRY_INFO[] _retryInfo = new BALRETRY_INFO[2];
        private static int MaxRetries { get; set; } = 0;
        private static int Timeout { get; set; } = 0;

        private class BALRETRY_INFO
        {
            public string Id { get; set; }
            public string PayloadId { get; set; }
            public int Retries { get; set; }
            public int LastError { get; set; }
        }

        public static void BalRetryInitialize(int maxRetries, int timeout)
        {
            // Clears the old slots and limits first, so re-initializing never carries ids or
            // counts over.
            BalRetryUninitialize();
            _retryInfo = new BALRETRY_INFO[2];
            _retryInfo[0] = new BALRETRY_INFO();
            _retryInfo[1] = new BALRETRY_INFO();

            MaxRetries = maxRetries;
            Timeout = timeout;
        }

        public static void BalRetryUninitialize()
        {
            for (var i = 0; i < _retryInfo.Length; ++i)
            {
                _retryInfo[i] = null;
            }

            MaxRetries = 0;
            Timeout = 0;
        }

        /// <summary>
        /// Called at the start of each attempt. A package matching the active record counts as a
        /// retry: Retries rises and the calling thread sleeps Timeout milliseconds before
        /// returning. Any other package replaces the record and resets Retries to zero. An empty
        /// package id clears the record. In every case LastError is reset, so an earlier attempt's
        /// error cannot steer BalRetryEndPackage.
        /// </summary>
        public static void BalRetryStartPackage(Enums.BALRETRY_TYPE type, string packageId, string payloadId)
        {
            var typeIndex = (int)type;

            if (string.IsNullOrEmpty(packageId))
            {
                _retryInfo[typeIndex].Id = null;
                _retryInfo[typeIndex].PayloadId = null;
            }
            else if (IsActiveRetryEntry(type, packageId, payloadId))
            {
                ++_retryInfo[typeIndex].Retries;
                System.Threading.Thread.Sleep(Timeout);
            }
            else
            {
                _retryInfo[typeIndex].Id = packageId;
                if (!string.IsNullOrEmpty(payloadId))
                {
                    _retryInfo[typeIndex].PayloadId = payloadId;
                }

                _retryInfo[typeIndex].Retries = 0;
            }

            _retryInfo[typeIndex].LastError = 0;
        }

        /// <summary>
        /// Stores the error on whichever record holds this package, checking cache before execute.
        /// The payload is not compared, and an unrecognised package is ignored.
        /// </summary>
        public static void BalRetryErrorOccurred(string packageId, int error)
        {
            if (IsActiveRetryEntry(Enums.BALRETRY_TYPE.CACHE, packageId))
            {
                _retryInfo[(int)Enums.BALRETRY_TYPE.CACHE].LastError = error;
            }
            else if (IsActiveRetryEntry(Enums.BALRETRY_TYPE.EXECUTE, packageId))
            {
                _retryInfo[(int)Enums.BALRETRY_TYPE.EXECUTE].LastError = error;
            }

        }

        public static WixToolset.BootstrapperApplicationApi.Result BalRetryEndPackage(Enums.BALRETRY_TYPE retryType, string packageId, string payloadId, int error)
        {
            var result = WixToolset.BootstrapperApplicationApi.Result.None;

            var typeIndex = (int)retryType;

            if (string.IsNullOrEmpty(packageId))
            {
                _retryInfo[typeIndex].Id = null;
                _retryInfo[typeIndex].PayloadId = null;
                return result;
            }

            // Retry is possible only for a negative error, while fewer than MaxRetries retries
            // have been counted and the record still matches. With MaxRetries 2: the first attempt
            // has Retries 0, so a failure returns Retry. The restart makes Retries 1 and a second
            // failure returns Retry again. The next restart makes Retries 2, and a third failure
            // returns None.
            if (0 > error && _retryInfo[typeIndex].Retries < MaxRetries && IsActiveRetryEntry(retryType, packageId, payloadId))
            {
                if (Enums.BALRETRY_TYPE.CACHE == retryType)
                {
                    // For cache work, every qualifying negative error is retried except these four
                    // codes.
                    if (-2147023294 != error
                        && -2145386480 != error
                        && -2147024894 != error
                        && -2147012889 != error)
                    {
                        result = WixToolset.BootstrapperApplicationApi.Result.Retry;
                    }
                }
                else if (Enums.BALRETRY_TYPE.EXECUTE == retryType)
                {
                    if (Hresult.ERROR_INSTALL_SERVICE_FAILURE == error)
                    {
                        result = WixToolset.BootstrapperApplicationApi.Result.Retry;
                    }
                    else if (-2147023293 == error)
                    {
                        // This code is retried only when the error noted through
                        // BalRetryErrorOccurred since the last start appears in the list below; a
                        // LastError of zero never matches.
                        var lastError = _retryInfo[typeIndex].LastError;
                        var retryableWin32 = new int[] { 1303, 1304, 1306, 1307, 1309, 1310, 1311, 1312, 1316, 1317, 1321, 1335, 1402, 1406, 1606, 1706, 1719, 1723, 1923, 1931 };
                        if (System.Array.IndexOf(retryableWin32, lastError) >= 0)
                        {
                            result = WixToolset.BootstrapperApplicationApi.Result.Retry;
                        }
                    }
                    else if (Hresult.ERROR_INSTALL_ALREADY_RUNNING == error)
                    {
                        result = WixToolset.BootstrapperApplicationApi.Result.Retry;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Matches the package id against a non-empty stored id. The payload id is compared only
        /// when the caller passes a non-empty one, so a null payload matches whatever payload is
        /// stored.
        /// </summary>
        private static bool IsActiveRetryEntry(Enums.BALRETRY_TYPE retryType, string packageId, string payloadId = null)
        {
            var active = false;

            var typeIndex = (int)retryType;
            active = !string.IsNullOrEmpty(_retryInfo[typeIndex].Id) && packageId == _retryInfo[typeIndex].Id;

            if (active && !string.IsNullOrEmpty(payloadId))
            {
                active = !string.IsNullOrEmpty(_retryInfo[typeIndex].PayloadId) && payloadId == _retryInfo[typeIndex].PayloadId;
            }

            return active;
        }
    }
}
