/*
 * Registers three uninstall entries under HKCU and creates Package Cache folders, then checks what
 * LanmezaOldVersionCleaner.DeleteLanmeza removes. Only the Lanmeza entry not in the kept list
 * loses its registry key and its cache folders. The kept entry and another product remain, and a
 * second call finds nothing to do.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BA.Tools;
using Microsoft.Win32;
using Xunit;

namespace EvvaTra.Tests
{
    public class LanmezaOldVersionCleanerTests
    {
        private const string UninstallKeyPath = @"Software\Microsoft\Windows\CurrentVersion\Uninstall";
        private static readonly string PackageCache = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Package Cache");

        [Fact]
        public void RemovesOnlyTheOldLanmezaThatIsNotKept()
        {
            // Each code is a new upper-case GUID in braces, so the test cannot touch real
            // products.
            var kept = "{" + Guid.NewGuid().ToString().ToUpper() + "}";
            var old = "{" + Guid.NewGuid().ToString().ToUpper() + "}";
            var otherProduct = "{" + Guid.NewGuid().ToString().ToUpper() + "}";
            Register(kept, "Lanmeza");
            Register(old, "Lanmeza");
            Register(otherProduct, "Another app");
            var keptFolder = Directory.CreateDirectory(Path.Combine(PackageCache, kept + "v2.0.0")).FullName;
            // The old product has two folders, the bare code and the code followed by a version,
            // and both are expected to go.
            var oldFolders = new[] { Path.Combine(PackageCache, old), Path.Combine(PackageCache, old + "v1.0.0") };
            foreach (var folder in oldFolders)
            {
                Directory.CreateDirectory(folder);
            }
            try
            {
                // True means something was removed; Uninstalled must also be set afterwards.
                Assert.True(LanmezaOldVersionCleaner.DeleteLanmeza(new List<string> { kept }));

                Assert.True(LanmezaOldVersionCleaner.Uninstalled);
                Assert.False(IsRegistered(old));
                Assert.True(IsRegistered(kept));
                // This entry has a different DisplayName, which is why it is left alone.
                Assert.True(IsRegistered(otherProduct));
                Assert.All(oldFolders, folder => Assert.False(Directory.Exists(folder)));
                Assert.True(Directory.Exists(keptFolder));
                // Nothing is left to remove.
                Assert.False(LanmezaOldVersionCleaner.DeleteLanmeza(new List<string> { kept }));
            }
            finally
            {
                // Runs even when an assertion fails; passing false to DeleteSubKeyTree keeps a key
                // that is already gone from throwing.
                using (var uninstall = Registry.CurrentUser.OpenSubKey(UninstallKeyPath, true))
                {
                    uninstall.DeleteSubKeyTree(kept, false);
                    uninstall.DeleteSubKeyTree(old, false);
                    uninstall.DeleteSubKeyTree(otherProduct, false);
                }
                Directory.Delete(keptFolder, true);
            }
        }

        /// <summary>
        /// Writes a per-user uninstall key named after the code, with only a DisplayName value.
        /// </summary>
        private static void Register(string name, string displayName)
        {
            using (var key = Registry.CurrentUser.CreateSubKey(UninstallKeyPath + "\\" + name))
            {
                key.SetValue("DisplayName", displayName);
            }
        }

        private static bool IsRegistered(string name)
        {
            using (var key = Registry.CurrentUser.OpenSubKey(UninstallKeyPath + "\\" + name))
            {
                return key != null;
            }
        }
    }
}
