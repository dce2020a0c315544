/*
 * Process-wide static store of install failure details, filled in over time by separate event
 * handlers and copied out by Snapshot. The failed phase and the MSI busy holder keep the first
 * value recorded, while the other fields keep the last. Reset clears every field for a new run.
 */
using System.Collections.Generic;

namespace BA.Tools
{
    // Accumulates additional failure details (MSI error text, error codes, reason, restart requirement) across
    // BA events, so the Mixpanel InstallationEnds event has a richer failure_reason to report when ExecuteComplete
    // finally runs. All access is guarded by a lock.
    internal static class InstallFailureContext
    {
        /// <summary>
        /// Only the first five MSI error messages are kept, and later ones are dropped rather than
        /// rotated in.
        /// </summary>
        private const int MaxMsiErrors = 5;
        /// <summary>
        /// A longer message is cut to 1024 characters plus an ellipsis, 1025 characters in all.
        /// </summary>
        private const int MaxMessageLength = 1024;

        private static readonly object Locker = new object();

        private static string _failedPhase;
        private static string _failedPackageId;
        private static int _failedStatus;
        private static int _lastErrorCode;
        private static string _lastErrorType;
        private static string _lastErrorPackageId;
        private static string _lastErrorMessage;
        private static string _reason;
        private static bool _isRollback;
        private static string _restart;
        private static string _msiBusyBy;
        private static int _msiBusyRetries;
        private static readonly List<string> _msiErrors = new List<string>();

        /// <summary>
        /// Copying under the lock keeps the fields consistent with each other. The error list is
        /// copied to a new array, so later records never change a returned snapshot.
        /// </summary>
        public static InstallFailureSnapshot Snapshot()
        {
            lock (Locker)
            {
                return new InstallFailureSnapshot
                {
                    FailedPhase = _failedPhase,
                    FailedPackageId = _failedPackageId,
                    FailedStatus = _failedStatus,
                    LastErrorCode = _lastErrorCode,
                    LastErrorType = _lastErrorType,
                    LastErrorPackageId = _lastErrorPackageId,
                    LastErrorMessage = _lastErrorMessage,
                    Reason = _reason,
                    IsRollback = _isRollback,
                    Restart = _restart,
                    MsiErrors = _msiErrors.ToArray(),
                    MsiBusyBy = _msiBusyBy,
                    MsiBusyRetries = _msiBusyRetries
                };
            }
        }

        public static void RecordFailure(string phase, string packageId, int status)
        {
            lock (Locker)
            {
                // The first failure wins, and later calls are ignored until Reset. A null phase
                // leaves the slot open, so a later call can still fill it.
                if (_failedPhase != null)
                    return;

                _failedPhase = phase;
                _failedPackageId = packageId;
                _failedStatus = status;
            }
        }

        /// <summary>
        /// Each call overwrites the previous error, so only the most recent one survives.
        /// </summary>
        public static void RecordError(int errorCode, string errorType, string packageId, string message)
        {
            lock (Locker)
            {
                _lastErrorCode = errorCode;
                _lastErrorType = errorType;
                _lastErrorPackageId = packageId;
                _lastErrorMessage = Truncate(message);
            }
        }

        public static void RecordMsiError(string message)
        {
            // Null or empty messages are skipped before the lock is taken, so they don't use up
            // any of the five slots.
            if (string.IsNullOrEmpty(message))
                return;

            lock (Locker)
            {
                if (_msiErrors.Count < MaxMsiErrors)
                    _msiErrors.Add(Truncate(message));
            }
        }

        public static void RecordReason(string reason)
        {
            lock (Locker)
            {
                _reason = reason;
            }
        }

        public static void RecordRollback()
        {
            lock (Locker)
            {
                _isRollback = true;
            }
        }

        public static void RecordRestart(string restart)
        {
            lock (Locker)
            {
                _restart = restart;
            }
        }

        public static void RecordMsiBusy(string busyBy, int retries)
        {
            lock (Locker)
            {
                // The first non-null holder is kept, while the retry count always takes the latest
                // value.
                if (_msiBusyBy == null)
                    _msiBusyBy = busyBy;

                _msiBusyRetries = retries;
            }
        }

        public static void Reset()
        {
            lock (Locker)
            {
                _failedPhase = null;
                _failedPackageId = null;
                _failedStatus = 0;
                _lastErrorCode = 0;
                _lastErrorType = null;
                _lastErrorPackageId = null;
                _lastErrorMessage = null;
                _reason = null;
                _isRollback = false;
                _restart = null;
                _msiBusyBy = null;
                _msiBusyRetries = 0;
                _msiErrors.Clear();
            }
        }

        private static string Truncate(string value)
        {
            // For example, a 2000-character message becomes its first 1024 characters followed by
            // "…". Null and empty values pass through unchanged.
            if (string.IsNullOrEmpty(value) || value.Length <= MaxMessageLength)
                return value;
            return value.Substring(0, MaxMessageLength) + "…";
        }
    }
}
