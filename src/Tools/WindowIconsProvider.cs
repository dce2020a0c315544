using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media.Imaging;

namespace BA.Tools
{
    /// <summary>
    /// Reads the small icon of another application's window for the files-in-use dialog.
    /// </summary>
    internal static class WindowIconsProvider
    {
        private const uint WM_GETICON = 0x007F;
        private const int ICON_SMALL2 = 2;
        private const int GCLP_HICONSM = -34;

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", EntryPoint = "GetClassLongPtr")]
        private static extern IntPtr GetClassLongPtr64(IntPtr hWnd, int index);

        [DllImport("user32.dll", EntryPoint = "GetClassLong")]
        private static extern uint GetClassLong32(IntPtr hWnd, int index);

        /// <summary>
        /// The window's small icon, else its window class's small icon; throws when it has none.
        /// </summary>
        public static IntPtr GetSmallWindowIcon(IntPtr windowHandle)
        {
            var icon = SendMessage(windowHandle, WM_GETICON, (IntPtr)ICON_SMALL2, IntPtr.Zero);
            if (icon == IntPtr.Zero)
            {
                icon = IntPtr.Size == 8 ? GetClassLongPtr64(windowHandle, GCLP_HICONSM) : (IntPtr)GetClassLong32(windowHandle, GCLP_HICONSM);
            }
            if (icon == IntPtr.Zero)
            {
                throw new InvalidOperationException("The window has no small icon.");
            }
            return icon;
        }

        /// <summary>
        /// A frozen image of the icon, so the UI thread can show what the engine's thread made.
        /// </summary>
        public static BitmapImage Convert(IntPtr icon)
        {
            var source = Imaging.CreateBitmapSourceFromHIcon(icon, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(source));
            using (var stream = new MemoryStream())
            {
                encoder.Save(stream);
                stream.Position = 0;
                var image = new BitmapImage();
                image.BeginInit();
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.StreamSource = stream;
                image.EndInit();
                image.Freeze();
                return image;
            }
        }
    }
}
