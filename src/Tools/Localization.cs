/*
 * Turns localization keys into display text. Each key maps to an English source string, and for a
 * non-English UI culture that string is looked up in a .ts translation resource whose
 * TS/context/message entries pair a source text with a translation. GetLang picks the language
 * from the current thread's UI culture, falling back to English. Translate loads and caches the
 * matching file and scans it, returning the English text when nothing matches or anything fails.
 * The parsed document lives in static fields shared by all callers.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Xml;

namespace BA.Tools
{
    public class Localization
    {
        /// <summary>
        /// The last parsed translation document and the URI it came from, which Translate replaces
        /// together when the language changes.
        /// </summary>
        static XmlDocument _xDoc;
        static Uri _xUri;

        /// <summary>
        /// These English strings are also the lookup keys inside the translation files. An edited
        /// entry here stops matching its translation until the .ts file carries the same source
        /// text.
        /// </summary>
        static Dictionary<Enums.LOCALIZATION_KEY, string> Map { get; } =
          new Dictionary<Enums.LOCALIZATION_KEY, string>
          {
             {Enums.LOCALIZATION_KEY.AGREEMENT, @"By selecting install you agree to our <a href=""https://www.lanmeza.example/eula"" style=""color:#b1b1b1"">Terms & Policies</a>"},
             {Enums.LOCALIZATION_KEY.ALMOST_DONE, "You're almost done"},
             {Enums.LOCALIZATION_KEY.CLOSE, "Close"},
             {Enums.LOCALIZATION_KEY.FREE_AND_SECURE, "Free and secure calls and messages"},
             {Enums.LOCALIZATION_KEY.INSTALL, "Install"},
             {Enums.LOCALIZATION_KEY.INSTALLING, "Installing..."},
             {Enums.LOCALIZATION_KEY.NEWER_VERSION, "A newer version of this product is installed."},
             {Enums.LOCALIZATION_KEY.ONE_OR_MORE_ISSUES, "One or more issues caused the setup to fail"},
             {Enums.LOCALIZATION_KEY.REMOVE, "Remove"},
             {Enums.LOCALIZATION_KEY.REMOVE_INSTRUCTION, "Click \"Remove\" to uninstall it."},
             {Enums.LOCALIZATION_KEY.SAME_LANMEZA_ACCOUNT, "The same Lanmeza account on all your devices"},
             {Enums.LOCALIZATION_KEY.UNINSTALLING, "Uninstalling..."},
             {Enums.LOCALIZATION_KEY.LANMEZA_FOR_DESKTOP, "Lanmeza for Desktop"},
             {Enums.LOCALIZATION_KEY.CANNOT_INTERRUPT, "You won't be able to stop the installation once it begins"},
             {Enums.LOCALIZATION_KEY.INSTALLATION_FINISHED, "Installation finished!"},
             {Enums.LOCALIZATION_KEY.RETRY, "Retry"},
             {Enums.LOCALIZATION_KEY.FAILED_DOWNLOAD_INSTALATION_FILES, "Failed to download installation files. Please, check your internet connection and try again"},
                {Enums.LOCALIZATION_KEY.OPERATION_CANCELED, "Operation Canceled"},
                {Enums.LOCALIZATION_KEY.CANCEL_CONFIRMATION,
                    "Are you sure you want to cancel?\r\n'Yes' - Confirm to cancel the installation.\r\n'No' - Not confirming to cancel the installation"},
                {Enums.LOCALIZATION_KEY.CANCEL_CAPTION, "Cancel"},
                {Enums.LOCALIZATION_KEY.FAILED_CAPTION, "Error"},
                {Enums.LOCALIZATION_KEY.WARN_CAPTION, "Warning"},
                {Enums.LOCALIZATION_KEY.INFO_CAPTION, "Information"},
                {Enums.LOCALIZATION_KEY.ABORT, "Abort"},
                {Enums.LOCALIZATION_KEY.IGNORE, "Ignore"},
                {Enums.LOCALIZATION_KEY.STOP, "Stop"},
                {Enums.LOCALIZATION_KEY.FILES_IN_USE, "Files In Use"},
                {Enums.LOCALIZATION_KEY.IGNORE_INSTRUCTION, "Click 'Ignore' to continue setup(reboot maybe required)"},
                {Enums.LOCALIZATION_KEY.FILES_IN_USE_INSTRUCTION,
                    "The following applications are using files that need to be updated by this setup."},
                {Enums.LOCALIZATION_KEY.STOP_INSTRUCTION, "Click 'Stop' to close the application."},
                {Enums.LOCALIZATION_KEY.ABORT_INSTRUCTION, "Click 'Abort' to abort setup."},
                {Enums.LOCALIZATION_KEY.OK, "OK"},
                {Enums.LOCALIZATION_KEY.CANCEL, "Cancel"},
                {Enums.LOCALIZATION_KEY.NO, "No"},
                {Enums.LOCALIZATION_KEY.YES, "Yes"},
                {Enums.LOCALIZATION_KEY.BTN_INSTALL, "Install"},
                {Enums.LOCALIZATION_KEY.BTN_UPDATE, "Update"},
                {Enums.LOCALIZATION_KEY.UPDATE, "Update"},
                {Enums.LOCALIZATION_KEY.DOWNLOAD_PROCESS_MESSAGE, "Lanmeza will be downloaded and installed on your computer."},
                {Enums.LOCALIZATION_KEY.UPDATE_PROCESS_MESSAGE, "Lanmeza will be updated to the latest version."},
                {Enums.LOCALIZATION_KEY.CONTINUE,  "Continue"}
            };

        public static string GetString(Enums.LOCALIZATION_KEY key)
        {
            string str;
            // A key missing from Map yields an empty string, and no translation is attempted.
            return Map.TryGetValue(key, out str) ? Translate(str) : "";
        }

        public static bool IsRtl()
        {
            // Only Arabic counts as right-to-left. A culture such as ar-SA also qualifies, because
            // GetLang reduces it to ar.
            return GetLang() == "ar";
        }

        static string Translate(string str)
        {
            var currentLocale = GetLang();

            // English needs no file, because the source strings already are the English text.
            if (currentLocale == "en")
                return str;

            // For example, a UI culture of de-AT resolves to de and loads main_de.ts from the
            // EvvaTra assembly's resources.
            var url =
                new Uri($"/EvvaTra;Component/Resources/Translations/main_{currentLocale}.ts", UriKind.Relative);

            try
            {
                // The parsed document is cached per file; Uri inequality compares by value. It is
                // reloaded only when the language changes, and only then is the resource opened.
                if (_xUri != url)
                {
                    _xUri = url;
                    // Clearing XmlResolver stops the parser from fetching external DTDs or
                    // entities.
                    _xDoc = new XmlDocument { XmlResolver = null };
                    using (var xmlStream = Application.GetResourceStream(url).Stream)
                        _xDoc.Load(xmlStream);
                }

                var context = _xDoc.SelectNodes("TS/context");

                foreach (XmlNode node in context)
                {
                    var strings = node.SelectNodes("message");

                    foreach (XmlNode xmlNode in strings)
                    {
                        // Matching is an exact, case-sensitive comparison, and the first match in
                        // document order wins. A message without a source or translation element
                        // throws NullReferenceException here, which the catch turns into the
                        // English fallback.
                        if (xmlNode.SelectSingleNode("source").InnerText == str)
                        {
                            return xmlNode.SelectSingleNode("translation").InnerText;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Logs the locale, the string and the resource URI, then falls through to return
                // the English text, so a mapped key still shows a label.
                EvvaTra.TrackDebug("Current locale " + GetLang());
                EvvaTra.TrackDebug("String " + str);
                EvvaTra.TrackDebug("Ts url " + _xUri?.OriginalString);
                EvvaTra.TrackError(e);
            }
            
            return str;
        }

        static string GetLang()
        {
            try
            {
                var culture = Thread.CurrentThread.CurrentUICulture.Name;
                // Exact names are tried first, so pt-BR, zh-CN and zh-TW keep their region, while
                // other cultures fall back to their language part. For example fr-CA becomes fr,
                // and pt-PT becomes en because bare pt is not listed.
                var supportedTranslations = new HashSet<string>
                {
                    "pt-BR", "zh-CN", "zh-TW", "ar", "be", "bg", "de", "el", "es", "fr", "hr", "hu", "it", "ja", "ru",
                    "sr", "uk", "vi"
                };

                supportedTranslations.Add("en");

                if (supportedTranslations.Contains(culture))
                    return culture;

                // Split always returns at least one element. An invariant culture with an empty
                // name gives an empty part and falls back to en.
                var lang = culture.Split('-');

                return lang.Length > 0 && supportedTranslations.Contains(lang[0]) ? lang[0] : "en";
            }
            catch (Exception e)
            {
                // Any failure reading the culture falls back to English.
                EvvaTra.TrackDebug("Can't get current ui culture.");
                EvvaTra.TrackError(e);
                return "en";
            }
        }
    }
}
