/*
 * Carries the apply outcome, user-facing messages, antivirus names and cache-path findings that
 * SentryReporter turns into one install-failure event with tags and an "install" context.
 */
namespace BA.Tools
{
    using System.Collections.Generic;

    /// <summary>
    /// User-visible part of a failed apply.
    /// </summary>
    internal sealed class InstallFailureReport
    {
        public const string ReasonNewerVersion = "newer_version_installed";

        /// <summary>
        /// When left null, the event builder takes a fresh InstallFailureContext snapshot at send
        /// time instead.
        /// </summary>
        public InstallFailureSnapshot Context { get; set; }
        public int Attempt { get; set; }
        public int ApplyStatus { get; set; }
        public int ApplyHResult { get; set; }
        public string Action { get; set; }
        public string Display { get; set; }
        public string StatusMessage { get; set; }
        public string UiErrorMessage { get; set; }
        public IReadOnlyList<string> Antivirus { get; set; }
        public IReadOnlyList<string> CachePaths { get; set; }
        /// <summary>
        /// Null leaves out the fs.cache_redirected tag, while true or false sets it.
        /// </summary>
        public bool? CachePathRedirected { get; set; }
    }
}
