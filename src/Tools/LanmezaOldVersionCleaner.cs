using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Win32;

namespace BA.Tools
{
    /// <summary>
    /// Clears what an older per-user Lanmeza left behind when it blocks the upgrade (MSI error
    /// 1714): its uninstall registration and its Package Cache folders.
    /// </summary>
    internal static class LanmezaOldVersionCleaner
    {
        private const string UninstallKeyPath = @"Software\Microsoft\Windows\CurrentVersion\Uninstall";

        /// <summary>
        /// Set once a cleanup has removed an older version.
        /// </summary>
        public static bool Uninstalled { get; private set; }

        /// <summary>
        /// Removes each per-user Lanmeza registration whose key is not in keep, with the cache
        /// folders named after that key. True when at least one was removed and nothing failed.
        /// </summary>
        public static bool DeleteLanmeza(IList<string> keep)
        {
            var removed = 0;
            var failed = false;
            var packageCache = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Package Cache");
            using (var uninstall = Registry.CurrentUser.OpenSubKey(UninstallKeyPath, true))
            {
                foreach (var name in uninstall?.GetSubKeyNames() ?? new string[0])
                {
                    string displayName;
                    using (var key = uninstall.OpenSubKey(name))
                    {
                        displayName = key?.GetValue("DisplayName") as string;
                    }
                    if (displayName == null || !displayName.StartsWith("Lanmeza", StringComparison.Ordinal) || IsKept(keep, name))
                    {
                        continue;
                    }
                    try
                    {
                        // The folder of a package is named after its key, alone or followed by "v"
                        // and the version.
                        var ownFolder = new Regex("^" + Regex.Escape(name) + @"(v[\d.]+)?$", RegexOptions.IgnoreCase);
                        var folders = Directory.Exists(packageCache) ? Directory.GetDirectories(packageCache) : new string[0];
                        foreach (var folder in folders.Where(f => ownFolder.IsMatch(Path.GetFileName(f)) && !IsKept(keep, Path.GetFileName(f))))
                        {
                            Directory.Delete(folder, true);
                        }
                        uninstall.DeleteSubKeyTree(name);
                        removed++;
                    }
                    catch
                    {
                        failed = true;
                    }
                }
            }
            if (removed == 0 || failed)
            {
                return false;
            }
            Uninstalled = true;
            return true;
        }

        private static bool IsKept(IList<string> keep, string name)
        {
            return keep.Contains(name, StringComparer.OrdinalIgnoreCase);
        }
    }
}
