using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading;
using BA.Tools;
using Xunit.Sdk;

namespace EvvaTra.Tests
{
    /// <summary>
    /// Starts SentryReporter once per run and reads the events it keeps in its disk cache, since no
    /// Sentry server is reachable here.
    /// </summary>
    internal static class SentryCache
    {
        private static readonly string Folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "LanmezaInstaller");
        private static IDisposable _sdk;

        public static void Start()
        {
            if (_sdk == null)
            {
                SentryReporter.DeleteInstallerData();
                _sdk = SentryReporter.Init(() => "test");
            }
        }

        /// <summary>
        /// The cached event whose text holds the marker, once the SDK has written it.
        /// </summary>
        public static JsonElement Event(string marker)
        {
            return JsonDocument.Parse(Envelope(marker).First(l => l.Contains(marker))).RootElement;
        }

        /// <summary>
        /// The lines of the cached envelope that holds the marker: its header, then each item's
        /// header and payload.
        /// </summary>
        public static string[] Envelope(string marker)
        {
            for (var attempt = 0; attempt < 100; attempt++)
            {
                var files = Directory.Exists(Folder) ? Directory.GetFiles(Folder, "*.envelope", SearchOption.AllDirectories) : new string[0];
                foreach (var file in files)
                {
                    try
                    {
                        var lines = File.ReadAllLines(file);
                        if (lines.Any(l => l.Contains(marker)))
                        {
                            return lines;
                        }
                    }
                    catch (IOException)
                    {
                        // The SDK moves the file while it tries to send it.
                    }
                }
                Thread.Sleep(100);
            }
            throw new XunitException("No cached event holds " + marker);
        }

        public static string Tag(this JsonElement sentryEvent, string name)
        {
            return sentryEvent.GetProperty("tags").TryGetProperty(name, out var value) ? value.GetString() : null;
        }
    }
}
