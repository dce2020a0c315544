/*
 * Property bag that InstallFailureContext.Snapshot fills under its lock. Nothing here synchronizes
 * or validates, so the values are only as consistent as that copy.
 */
using System.Collections.Generic;

namespace BA.Tools
{
    // Point-in-time copy of the failure details gathered by InstallFailureContext.
    internal sealed class InstallFailureSnapshot
    {
        public string FailedPhase { get; set; }
        public string FailedPackageId { get; set; }
        public int FailedStatus { get; set; }
        public int LastErrorCode { get; set; }
        public string LastErrorType { get; set; }
        public string LastErrorPackageId { get; set; }
        public string LastErrorMessage { get; set; }
        public string Reason { get; set; }
        public bool IsRollback { get; set; }
        public string Restart { get; set; }
        /// <summary>
        /// Snapshot assigns a new array here, so this list is not tied to the context's live list.
        /// </summary>
        public IReadOnlyList<string> MsiErrors { get; set; }
        public string MsiBusyBy { get; set; }
        public int MsiBusyRetries { get; set; }
    }
}
