/*
 * Builds one readable line per folder describing its drive type, subst mapping, reparse points and
 * resolved final path, and reports whether any of these make the folder's data live somewhere
 * other than where the path points. GetPackageCachePaths supplies the usual folder list, and
 * Describe walks any list, calling DescribePath on each entry and OR-ing the per-path redirect
 * flags into one result. DescribePath checks the root first, stops with "missing" for absent
 * folders, and only then runs the checks that need the folder to exist.
 */
namespace BA.Tools
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Text;
    using Microsoft.Win32.SafeHandles;

    /// <summary>Resolves installer folders to where the data actually lives and flags redirection.</summary>
    internal static class PathDiagnostics
    {
        /// <summary>
        /// Read, write and delete sharing combined, so opening the folder does not clash with
        /// handles other processes already hold on it.
        /// </summary>
        private const uint FILE_SHARE_ALL = 0x7;
        private const uint OPEN_EXISTING = 3;
        /// <summary>
        /// Required for CreateFile to hand back a handle to a directory rather than fail.
        /// </summary>
        private const uint FILE_FLAG_BACKUP_SEMANTICS = 0x02000000;

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern SafeFileHandle CreateFile(string fileName, uint desiredAccess, uint shareMode,
            IntPtr securityAttributes, uint creationDisposition, uint flags, IntPtr template);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern uint GetFinalPathNameByHandle(SafeFileHandle file, StringBuilder path, uint size, uint flags);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern uint QueryDosDevice(string deviceName, StringBuilder targetPath, int max);

        /// <summary>
        /// Example: "pkg" gives local, local\Package Cache and local\Package Cache\pkg, while a
        /// null or empty name gives only the first two.
        /// </summary>
        public static List<string> GetPackageCachePaths(string packageFolderName)
        {
            string local = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            string cache = Path.Combine(local, "Package Cache");

            var paths = new List<string> { local, cache };
            if ( !string.IsNullOrEmpty(packageFolderName) )
            {
                paths.Add(Path.Combine(cache, packageFolderName));
            }

            return paths;
        }

        /// <summary>
        /// The out flag is true if at least one path was found redirected, and the returned lines
        /// keep the input order.
        /// </summary>
        public static IReadOnlyList<string> Describe(IEnumerable<string> paths, out bool redirected)
        {
            redirected = false;
            var lines = new List<string>();
            foreach ( string path in paths )
            {
                try
                {
                    bool pathRedirected;
                    lines.Add(DescribePath(path, out pathRedirected));
                    redirected |= pathRedirected;
                }
                catch ( Exception exception )
                {
                    // A path that throws still yields a line naming the exception type, so one
                    // unreadable folder does not hide the rest or end the loop.
                    lines.Add(path + ": " + exception.GetType().Name);
                }
            }

            return lines;
        }

        private static string DescribePath(string path, out bool redirected)
        {
            redirected = false;
            var details = new List<string>();

            // The root is, for example, "C:\" for a local path or "\\server\share" for a UNC path.
            string root = Path.GetPathRoot(path);
            if ( !string.IsNullOrEmpty(root) && root.StartsWith(@"\\", StringComparison.Ordinal) )
            {
                details.Add("drive=UNC");
                redirected = true;
            }
            else if ( !string.IsNullOrEmpty(root) )
            {
                // Network, removable, RAM-disk or unknown drive types all count as redirected;
                // only a fixed drive passes.
                DriveInfo drive = new DriveInfo(root);
                details.Add("drive=" + drive.DriveType);
                if ( drive.DriveType != DriveType.Fixed )
                {
                    redirected = true;
                }

                // A non-null result means the drive letter is a subst alias for another folder.
                string subst = GetSubstTarget(root);
                if ( subst != null )
                {
                    details.Add("subst=" + subst);
                    redirected = true;
                }
            }

            // Drive details are still reported for a missing folder, but the reparse and
            // final-path checks below need an existing folder and are skipped.
            if ( !Directory.Exists(path) )
            {
                details.Add("missing");
                return path + ": " + string.Join(", ", details);
            }

            // Reports the outermost reparse point on the way from the root down to the folder,
            // such as a junction or symlink.
            string reparse = FindReparseComponent(path);
            if ( reparse != null )
            {
                details.Add("reparse=" + reparse);
                redirected = true;
            }

            string finalPath = GetFinalPath(path);
            // Trailing backslashes and letter case are ignored, so "C:\Data\" and "c:\data" count
            // as the same path and only a real difference is recorded.
            if ( finalPath != null && !string.Equals(finalPath.TrimEnd('\\'), path.TrimEnd('\\'), StringComparison.OrdinalIgnoreCase) )
            {
                details.Add("final=" + finalPath);
                redirected = true;
            }

            return path + ": " + string.Join(", ", details);
        }

        private static string FindReparseComponent(string path)
        {
            // Pushing from the folder up and then popping yields root first: for C:\A\B the checks
            // run on C:\, then C:\A, then C:\A\B.
            var chain = new Stack<string>();
            DirectoryInfo info = new DirectoryInfo(path);
            while ( info != null )
            {
                chain.Push(info.FullName);
                info = info.Parent;
            }

            foreach ( string component in chain )
            {
                // Throws for a component that cannot be read; Describe turns that into an
                // exception-name line.
                FileAttributes attributes = File.GetAttributes(component);
                if ( (attributes & FileAttributes.ReparsePoint) != 0 )
                {
                    return component;
                }
            }

            return null;
        }

        private static string GetFinalPath(string path)
        {
            // Zero access rights are enough to query the path and avoid needing read permission on
            // the folder.
            using ( SafeFileHandle handle = CreateFile(path, 0, FILE_SHARE_ALL, IntPtr.Zero, OPEN_EXISTING,
                FILE_FLAG_BACKUP_SEMANTICS, IntPtr.Zero) )
            {
                // An invalid handle just means no final= detail is added.
                if ( handle.IsInvalid )
                {
                    return null;
                }

                var builder = new StringBuilder(1024);
                uint length = GetFinalPathNameByHandle(handle, builder, (uint)builder.Capacity, 0);
                // Zero means the call failed, and a value at or above capacity means the buffer
                // was too small and the text would be cut.
                if ( length == 0 || length >= (uint)builder.Capacity )
                {
                    return null;
                }

                string result = builder.ToString();
                // "\\?\UNC\server\share" becomes "\\server\share"; Substring(8) removes the
                // eight-character "\\?\UNC\" prefix.
                if ( result.StartsWith(@"\\?\UNC\", StringComparison.OrdinalIgnoreCase) )
                {
                    return @"\\" + result.Substring(8);
                }

                // "\\?\C:\Data" becomes "C:\Data" so it can be compared with the plain input path.
                if ( result.StartsWith(@"\\?\", StringComparison.Ordinal) )
                {
                    return result.Substring(4);
                }

                return result;
            }
        }

        private static string GetSubstTarget(string root)
        {
            // "C:\" becomes "C:"; UNC roots or anything that is not a letter and colon return
            // null.
            string drive = root.TrimEnd('\\');
            if ( drive.Length != 2 || drive[1] != ':' )
            {
                return null;
            }

            var builder = new StringBuilder(1024);
            if ( QueryDosDevice(drive, builder, builder.Capacity) == 0 )
            {
                return null;
            }

            string target = builder.ToString(); // e.g. \??\C:\Users\Me
            // A subst drive maps to a "\??\" target, which is returned without that prefix; other
            // targets yield null, meaning no subst mapping.
            return target.StartsWith(@"\??\", StringComparison.Ordinal) ? target.Substring(4) : null;
        }
    }
}
