/*
 * Helpers for HRESULT status codes: a success test, and a lookup of the English system message
 * text through the Win32 FormatMessage call.
 */
using System;
using System.Runtime.InteropServices;

namespace BA.Tools
{
    internal class Hresult
    {
        public const int ERROR_INSTALL_ALREADY_RUNNING = -2147023278;
        public const int ERROR_INSTALL_FORBIDEN_BY_SYSTEM_POLICY = -2147023271;
        public const int ERROR_NOT_ENOUGH_SPACE = -2147024784;
        public const int ERROR_INSTALL_SERVICE_FAILURE = -2147023295;

        const uint FORMAT_MESSAGE_ALLOCATE_BUFFER = 0x00000100;
        const uint FORMAT_MESSAGE_IGNORE_INSERTS = 0x00000200;
        const uint FORMAT_MESSAGE_FROM_SYSTEM = 0x00001000;
        
        const uint LANG_ENGLISH = 1033; // 0x0409

        [DllImport("kernel32.dll", SetLastError = true)]
        static extern uint FormatMessage(
          uint dwFlags,
          IntPtr lpSource,
          uint dwMessageId,
          uint dwLanguageId,
          out IntPtr lpBuffer,
          uint nSize,
          IntPtr Arguments);

        /// <summary>
        /// Success means the sign bit is clear, so 0 and any positive value pass and every negative
        /// HRESULT fails.
        /// </summary>
        public static bool Succeeded(int status)
        {
            return status >= 0;
        }

        static string GetSystemMessage(uint messageId)
        {
            IntPtr buffer = IntPtr.Zero;

            uint flags =
              FORMAT_MESSAGE_ALLOCATE_BUFFER | FORMAT_MESSAGE_FROM_SYSTEM | FORMAT_MESSAGE_IGNORE_INSERTS;

            // The import has no CharSet, so the ANSI entry point is bound, which is why the text
            // is read with PtrToStringAnsi. With ALLOCATE_BUFFER the system allocates the text and
            // returns its pointer in buffer. A zero return means no message was found, and an
            // empty string is returned.
            if (0 == FormatMessage(flags, IntPtr.Zero, messageId, LANG_ENGLISH, out buffer, 0, IntPtr.Zero))
                return "";

            var msg = Marshal.PtrToStringAnsi(buffer);
            Marshal.FreeHGlobal(buffer);

            return msg;
        }

        public static string GetErrorMessage(int status)
        {
            // Only the low 16 bits, the Win32 code inside the HRESULT, are looked up. For example
            // ERROR_NOT_ENOUGH_SPACE (-2147024784, 0x80070070) looks up code 112.
            return GetSystemMessage((uint) (status & 0x0000FFFF));
        }
    }
}
