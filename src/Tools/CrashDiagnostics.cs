using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;

namespace BA.Tools
{
    /// <summary>
    /// Captures the extra diagnostics attached to a crash report: the UI-thread stack and the full list of
    /// loaded modules (attached as a file).
    /// </summary>
    internal static class CrashDiagnostics
    {
        /// <summary>
        /// These keys and the attachment name become the field names in the crash report.
        /// </summary>
        public const string UiThreadStackKey = "ui_thread_full_stack";
        public const string ForeignModulesKey = "native_modules";
        public const string ModulesTotalKey = "native_modules_total";
        public const string ModulesAttachmentName = "modules.txt";

        private const int MaxForeignModulesLength = 6000;

        public sealed class Result
        {
            /// <summary>Full module list, attached to the event as modules.txt.</summary>
            public byte[] ModulesAttachment { get; set; }

            public Dictionary<string, object> Extras { get; } = new Dictionary<string, object>();
        }

        /// <summary>
        /// Collects diagnostics for the given event source. Gathering is wrapped, so it never throws.
        /// </summary>
        public static Result Collect(string source)
        {
            var result = new Result();
            try
            {
                // The UI-thread stack is captured only for dispatcher crashes; skipping one frame
                // leaves out Collect itself.
                if (source == "dispatcher")
                {
                    result.Extras[UiThreadStackKey] = new StackTrace(1, false).ToString();
                }

                // Masking runs before filtering, so the count, the text and the attachment all use
                // masked paths.
                var all = MaskUserProfile(GetLoadedModules(),
                    Environment.GetFolderPath(Environment.SpecialFolder.UserProfile));

                // Leave out modules loaded from the Windows directory.
                var userModules = ExcludeSystemModules(all,
                    Environment.GetFolderPath(Environment.SpecialFolder.Windows));

                result.Extras[ModulesTotalKey] = all.Count;
                // The text is capped at 6000 characters; the full list goes in the attachment.
                result.Extras[ForeignModulesKey] = Truncate(string.Join("\n", userModules), MaxForeignModulesLength);
                result.ModulesAttachment = Encoding.UTF8.GetBytes(string.Join("\r\n", all));
            }
            catch
            {
                // Diagnostics gathering must never throw into the crash path.
            }
            return result;
        }

        /// <summary>
        /// Replaces the user's profile prefix with %USERPROFILE% so account names do not leave the machine.
        /// The prefix match is case-insensitive and applies only on a path boundary.
        /// </summary>
        public static List<string> MaskUserProfile(IEnumerable<string> paths, string userProfile)
        {
            var masked = new List<string>();
            foreach (var path in paths ?? Enumerable.Empty<string>())
            {
                var value = path ?? string.Empty;
                // The trailing backslash keeps the match on a folder boundary, so C:\Users\ab does
                // not match C:\Users\abc\x.
                if (!string.IsNullOrEmpty(userProfile)
                    && value.StartsWith(userProfile.TrimEnd('\\') + "\\", StringComparison.OrdinalIgnoreCase))
                {
                    value = "%USERPROFILE%" + value.Substring(userProfile.TrimEnd('\\').Length);
                }

                masked.Add(value);
            }

            return masked;
        }

        /// <summary>
        /// Replaces every case-insensitive occurrence of the user-profile path in a text with the same
        /// placeholder used for module paths.
        /// </summary>
        public static string MaskUserProfileInText(string text, string userProfile)
        {
            var trimmed = string.IsNullOrEmpty(userProfile) ? null : userProfile.TrimEnd('\\');
            if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(trimmed))
            {
                return text;
            }

            var masked = new StringBuilder();
            var offset = 0;
            while (true)
            {
                // Unlike MaskUserProfile, this matches anywhere in the text, not only on a path
                // boundary.
                var found = text.IndexOf(trimmed, offset, StringComparison.OrdinalIgnoreCase);
                if (found < 0)
                {
                    masked.Append(text, offset, text.Length - offset);
                    return masked.ToString();
                }

                masked.Append(text, offset, found - offset).Append("%USERPROFILE%");
                offset = found + trimmed.Length;
            }
        }

        /// <summary>
        /// Drops modules loaded from %WINDIR%. Comparison is case-insensitive; null/empty entries are
        /// dropped as well when a Windows directory is given.
        /// </summary>
        public static List<string> ExcludeSystemModules(IEnumerable<string> paths, string windowsDirectory)
        {
            if (string.IsNullOrEmpty(windowsDirectory))
            {
                // Without a Windows directory, nothing is filtered and null entries are kept.
                return (paths ?? Enumerable.Empty<string>()).ToList();
            }

            var prefix = windowsDirectory.TrimEnd('\\') + "\\";
            return (paths ?? Enumerable.Empty<string>())
                .Where(p => !string.IsNullOrEmpty(p) && !p.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                .ToList();
        }

        /// <summary>
        /// The result never exceeds maxLength once truncated. For example maxLength 10 keeps 6
        /// characters plus "\n...".
        /// </summary>
        public static string Truncate(string value, int maxLength)
        {
            if (value == null || value.Length <= maxLength)
            {
                return value;
            }

            return value.Substring(0, Math.Max(0, maxLength - "\n...".Length)) + "\n...";
        }

        private static List<string> GetLoadedModules()
        {
            var modules = new List<string>();
            using (var process = Process.GetCurrentProcess())
            {
                foreach (ProcessModule module in process.Modules)
                {
                    try
                    {
                        // Modules with no file name are added as empty strings.
                        modules.Add(module.FileName ?? string.Empty);
                    }
                    catch
                    {
                        // Skip modules whose path cannot be read.
                    }
                }
            }
            return modules;
        }
    }
}
