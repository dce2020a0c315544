using System;
using System.Runtime.InteropServices;
using System.Text;

namespace BA.Tools
{
    /// <summary>
    /// Calls into LanmezaCA, the product's native C++ library, which sends the analytics events and
    /// tells how the process loads images.
    /// </summary>
    internal static class LanmezaCAApiProvider
    {
        private const string LanmezaCA = "LanmezaCA";

        /// <summary>
        /// ProcessImageLoadPolicy in PROCESS_MITIGATION_POLICY; PreferSystem32Images is the third bit
        /// of its flags.
        /// </summary>
        private const int ProcessImageLoadPolicy = 10;
        private const uint PreferSystem32Images = 0x4;

        [DllImport(LanmezaCA, CallingConvention = CallingConvention.Cdecl)]
        public static extern void TrackActOnInstallerScreen(byte[] action);

        [DllImport(LanmezaCA, CallingConvention = CallingConvention.Cdecl)]
        public static extern void TrackInstallationStarts();

        [DllImport(LanmezaCA, CallingConvention = CallingConvention.Cdecl)]
        public static extern void TrackInstallationEnds(byte[] status, byte[] reason);

        [DllImport("kernel32.dll")]
        private static extern IntPtr GetCurrentProcess();

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool GetProcessMitigationPolicy(IntPtr process, int policy, out uint flags, UIntPtr length);

        /// <summary>
        /// The NUL-terminated UTF-8 bytes that the native functions take; null gives an empty string.
        /// </summary>
        public static byte[] ToCppString(string value)
        {
            return Encoding.UTF8.GetBytes((value ?? string.Empty) + "\0");
        }

        /// <summary>
        /// Whether this process runs under the PreferSystem32Images image-load mitigation; false when
        /// the policy cannot be read.
        /// </summary>
        public static bool IsPreferSystem32ImagesSet()
        {
            try
            {
                return GetProcessMitigationPolicy(GetCurrentProcess(), ProcessImageLoadPolicy, out var flags, (UIntPtr)sizeof(uint))
                       && (flags & PreferSystem32Images) != 0;
            }
            catch
            {
                return false;
            }
        }
    }
}
