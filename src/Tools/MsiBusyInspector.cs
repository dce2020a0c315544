/*
 * Tells whether Windows Installer is mid-transaction by probing the service's global execute
 * mutex, offers a polling wait for it to clear, and builds a diagnostic Snapshot of who holds it.
 * Describe gathers evidence in order: first the Installer InProgress registry key, then the
 * running msiexec processes, with command lines fetched through WMI. The first source that yields
 * a name sets BusyBy. User profile paths are masked and values are truncated before they are
 * stored.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Management;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Win32;

namespace BA.Tools
{
    // Detects whether the Windows Installer service is currently running a transaction and, on a best-effort
    // basis, describes who holds it. Every step is fail-soft.
    internal static class MsiBusyInspector
    {
        // Mutex held by the Windows Installer service while an installation is executing.
        private const string MsiExecuteMutexName = "Global\\_MSIExecute";

        private const string InProgressKeyPath = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Installer\\InProgress";

        /// <summary>
        /// Registry values and WMI command lines are cut to this length before they are masked or
        /// described.
        /// </summary>
        private const int MaxValueLength = 300;

        /// <summary>
        /// Bounds both the WMI enumeration itself and the outer wait on the query task.
        /// </summary>
        private static readonly TimeSpan WmiTimeout = TimeSpan.FromSeconds(5);

        // Matches the "/V" switch msiexec runs with when started as the service.
        private static readonly Regex ServiceSwitch = new Regex(@"(^|\s)[/-]V(\s|$)", RegexOptions.IgnoreCase);

        /// <summary>
        /// Returns 0 on success. len goes in as the buffer capacity.
        /// </summary>
        [DllImport("msi.dll", CharSet = CharSet.Unicode)]
        private static extern uint MsiGetProductInfo(string product, string property, StringBuilder valueBuf, ref int len);

        /// <summary>
        /// BusyBy changes from unknown at most once, because every assignment checks for unknown
        /// first. Details gets one line for each registry value and each msiexec process.
        /// </summary>
        public sealed class Snapshot
        {
            public string BusyBy { get; set; } = "unknown"; // "inprogress:<value>", "msiexec:<product|package|command line>", "system"
            public List<string> Details { get; } = new List<string>();
        }

        public static bool IsBusy()
        {
            try
            {
                Mutex mutex;
                // Synchronize rights are enough to prove the mutex exists. The handle is disposed
                // at once and never waited on.
                if (!Mutex.TryOpenExisting(MsiExecuteMutexName, MutexRights.Synchronize, out mutex))
                    return false;

                mutex.Dispose();
                return true;
            }
            catch (UnauthorizedAccessException)
            {
                // The mutex exists, we just may not open it.
                return true;
            }
            catch
            {
                // Any other failure reports not busy, so callers go on instead of waiting.
                return false;
            }
        }

        public static bool WaitUntilFree(TimeSpan timeout, Func<bool> isCancelled)
        {
            var stopwatch = Stopwatch.StartNew();
            // Polls every 500 ms. After the timeout it makes one last check, so a zero timeout is
            // a single IsBusy test.
            while (stopwatch.Elapsed < timeout)
            {
                // A cancel request returns false at once, even if the installer might be free.
                if (SafeCall(isCancelled))
                    return false;

                if (!IsBusy())
                    return true;

                Thread.Sleep(500);
            }

            return !IsBusy();
        }

        public static Snapshot Describe()
        {
            var snapshot = new Snapshot();
            // Fetched once so each value can have the profile path masked. If it fails it stays
            // null.
            var userProfile = SafeGet(() => Environment.GetFolderPath(Environment.SpecialFolder.UserProfile));

            try
            {
                foreach (var entry in ReadInProgressKey())
                {
                    var value = Mask(entry.Value, userProfile);
                    snapshot.Details.Add("InProgress " + entry.Key + " = " + value);
                    // The first non-empty InProgress value names the holder and takes precedence
                    // over process evidence.
                    if (snapshot.BusyBy == "unknown" && !string.IsNullOrEmpty(value))
                        snapshot.BusyBy = "inprogress:" + value;
                }
            }
            catch
            {
                // Keep what was gathered.
            }

            try
            {
                // Every running msiexec.exe: pid, session and, where readable, its command line.
                int ourSession = SafeGet(() => Process.GetCurrentProcess().SessionId);
                // Stays true unless some msiexec in this session is not the service instance. It
                // decides the system verdict below.
                bool noProcessInOurSession = true;

                // Command lines come from WMI keyed by pid. A pid missing from the map shows as
                // (no access).
                var commandLines = ReadMsiExecCommandLines();
                var msiExecProcesses = Process.GetProcessesByName("msiexec");
                for (int i = 0; i < msiExecProcesses.Length; i++)
                {
                    var process = msiExecProcesses[i];
                    using (process)
                    {
                        int pid = SafeGet(() => process.Id);
                        // An unreadable session becomes -1, so that process never matches our
                        // session.
                        int session = SafeGet(() => process.SessionId, -1);
                        string commandLine;
                        commandLines.TryGetValue(pid, out commandLine);
                        commandLine = Mask(commandLine, userProfile);
                        snapshot.Details.Add("msiexec pid=" + pid + " session=" + session + " cmd=" + (commandLine ?? "(no access)"));
                        // A process in our session counts as a client unless its command line is
                        // known to carry the /V switch. An unknown command line is also treated as
                        // a client.
                        if (session == ourSession && (commandLine == null || !ServiceSwitch.IsMatch(commandLine)))
                            noProcessInOurSession = false;

                        // Only a known command line without the service switch names the holder,
                        // through DescribeCommandLine.
                        if (snapshot.BusyBy == "unknown" && !string.IsNullOrEmpty(commandLine) && !ServiceSwitch.IsMatch(commandLine))
                            snapshot.BusyBy = "msiexec:" + DescribeCommandLine(commandLine);
                    }
                }

                // If nothing else gave a name and no client msiexec runs in this session, the
                // holder is recorded as system.
                if (snapshot.BusyBy == "unknown" && noProcessInOurSession)
                    snapshot.BusyBy = "system";
            }
            catch
            {
                // Keep what was gathered.
            }

            // Caps BusyBy at 200 characters.
            snapshot.BusyBy = CrashDiagnostics.Truncate(snapshot.BusyBy, 200);

            return snapshot;
        }

        // A product code becomes the registered product name when known; an .msi path becomes its file name;
        // anything else is truncated.
        internal static string DescribeCommandLine(string commandLine)
        {
            if (string.IsNullOrEmpty(commandLine))
                return commandLine;

            // A braced GUID anywhere in the line is taken as a product code. Its registered name
            // is preferred, and the bare code is used otherwise.
            var guid = Regex.Match(commandLine, @"\{[0-9A-Fa-f\-]{36}\}");
            if (guid.Success)
            {
                var productName = GetProductName(guid.Value);
                return !string.IsNullOrEmpty(productName) ? productName : guid.Value;
            }

            // Group 1 captures a quoted path that may contain spaces, and group 2 an unquoted one.
            // For example "D:\my files\app.msi" yields app.msi.
            var package = Regex.Match(commandLine, "\"([^\"]*\\.msi)\"|([^\\s\"]+\\.msi)\\b", RegexOptions.IgnoreCase);
            if (package.Success)
            {
                var path = package.Groups[1].Success ? package.Groups[1].Value : package.Groups[2].Value;
                int separator = path.LastIndexOfAny(new[] { '\\', '/' });
                return separator < 0 ? path : path.Substring(separator + 1);
            }

            // Any other line is cut to 150 characters.
            return CrashDiagnostics.Truncate(commandLine, 150);
        }

        private static IEnumerable<KeyValuePair<string, string>> ReadInProgressKey()
        {
            var values = new List<KeyValuePair<string, string>>();
            // Uses the 64-bit view on 64-bit Windows, so a 32-bit process reads the same key as
            // the service.
            var view = Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Default;
            using (var hklm = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, view))
            using (var key = hklm.OpenSubKey(InProgressKeyPath, false))
            {
                // A missing key means no installation is recorded, and an empty list is returned.
                if (key == null)
                    return values;

                foreach (var name in key.GetValueNames())
                {
                    var raw = key.GetValue(name);
                    // Multi-string values are joined with "; ", other types use ToString, and null
                    // stays null.
                    var joined = raw is string[] lines ? string.Join("; ", lines) : raw != null ? raw.ToString() : null;
                    // The unnamed default value is labelled (default).
                    values.Add(new KeyValuePair<string, string>(string.IsNullOrEmpty(name) ? "(default)" : name, CrashDiagnostics.Truncate(joined, MaxValueLength)));
                }
            }

            return values;
        }

        private static Dictionary<int, string> ReadMsiExecCommandLines()
        {
            // The WMI query runs on a worker so a hung query cannot block the caller past the timeout.
            try
            {
                var query = Task.Run(() => QueryMsiExecCommandLines());
                // If the query outlasts WmiTimeout, an empty map is returned and the task is left
                // to finish on its own.
                return query.Wait(WmiTimeout) ? query.Result : new Dictionary<int, string>();
            }
            catch
            {
                return new Dictionary<int, string>();
            }
        }

        private static Dictionary<int, string> QueryMsiExecCommandLines()
        {
            var commandLines = new Dictionary<int, string>();
            try
            {
                var scope = new ManagementScope("root\\cimv2");
                var query = new ObjectQuery("SELECT ProcessId, CommandLine FROM Win32_Process WHERE Name = 'msiexec.exe'");
                var options = new EnumerationOptions { Timeout = WmiTimeout };

                using (var searcher = new ManagementObjectSearcher(scope, query, options))
                {
                    foreach (ManagementObject obj in searcher.Get())
                    {
                        using (obj)
                        {
                            var commandLine = obj["CommandLine"]?.ToString();
                            // Processes with a null or empty command line are left out, so they
                            // too show as (no access).
                            if (!string.IsNullOrEmpty(commandLine))
                                commandLines[Convert.ToInt32(obj["ProcessId"])] = CrashDiagnostics.Truncate(commandLine, MaxValueLength);
                        }
                    }
                }
            }
            catch
            {
                // WMI disabled, timed out, or access denied: pid-level evidence still stands.
            }
            return commandLines;
        }

        private static string GetProductName(string productCode)
        {
            try
            {
                // The buffer holds 256 characters. A longer name makes the call return nonzero,
                // and the caller then falls back to the product code.
                var buffer = new StringBuilder(256);
                int len = buffer.Capacity;
                return MsiGetProductInfo(productCode, "ProductName", buffer, ref len) == 0 ? buffer.ToString() : null;
            }
            catch
            {
                return null;
            }
        }

        private static string Mask(string value, string userProfile)
        {
            return CrashDiagnostics.MaskUserProfileInText(value, userProfile);
        }

        private static T SafeGet<T>(Func<T> func, T fallback = default)
        {
            // Swallows any exception and returns the fallback, which is default(T) unless one is
            // given.
            try { return func(); } catch { return fallback; }
        }

        private static bool SafeCall(Func<bool> func)
        {
            // A null callback, or one that throws, counts as not cancelled.
            try { return func != null && func(); } catch { return false; }
        }
    }
}
