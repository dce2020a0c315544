/*
 * Enumerations shared by the installer tools: a two-value retry kind, the keys that Localization
 * maps to display strings, and the numbered bootstrapper states.
 */
namespace BA.Tools
{
    public class Enums
    {
        /// <summary>
        /// Tells a retry of the caching step apart from a retry of the executing step.
        /// </summary>
        public enum BALRETRY_TYPE
        {
            CACHE,
            EXECUTE
        }

        /// <summary>
        /// Each key is looked up in Localization.Map, and a key absent there makes GetString return
        /// an empty string.
        /// </summary>
        public enum LOCALIZATION_KEY 
        {
          LANMEZA_FOR_DESKTOP, FREE_AND_SECURE, SAME_LANMEZA_ACCOUNT, AGREEMENT, REMOVE_INSTRUCTION,
          ONE_OR_MORE_ISSUES, NEWER_VERSION, CLOSE, ALMOST_DONE, UNINSTALLING, INSTALLING, INSTALL, REMOVE,
          CANNOT_INTERRUPT, INSTALLATION_FINISHED, RETRY, FAILED_DOWNLOAD_INSTALATION_FILES, OPERATION_CANCELED,
          CANCEL_CONFIRMATION, CANCEL_CAPTION, FAILED_CAPTION, WARN_CAPTION, INFO_CAPTION, YES, NO, ABORT, IGNORE,
          STOP, CANCEL, OK, CONTINUE, FILES_IN_USE, FILES_IN_USE_INSTRUCTION, STOP_INSTRUCTION, IGNORE_INSTRUCTION,
          ABORT_INSTRUCTION, BTN_INSTALL, BTN_UPDATE, DOWNLOAD_PROCESS_MESSAGE, UPDATE_PROCESS_MESSAGE, UPDATE
        }

        /// <summary>
        /// Values run 0 to 11 in declaration order, and FAILED (11) sorts after APPLIED (10), so a
        /// numeric test such as state &gt;= APPLIED also matches FAILED.
        /// </summary>
        public enum BA_STATE
        {
          BA_STATE_INITIALIZING = 0,
          BA_STATE_DETECTING = 1,
          BA_STATE_DETECTED = 2,
          BA_STATE_PLANNING = 3,
          BA_STATE_PLANNED = 4,
          BA_STATE_APPLYING = 5,
          BA_STATE_CACHING = 6,
          BA_STATE_CACHED = 7,
          BA_STATE_EXECUTING = 8,
          BA_STATE_EXECUTED = 9,
          BA_STATE_APPLIED = 10,
          BA_STATE_FAILED = 11,
        }
    }
}
