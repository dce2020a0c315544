using WixToolset.BootstrapperApplicationApi;

namespace BA.Tools
{
    /// <summary>
    /// Holds the engine's launch action so pages can tell a fresh install from an update.
    /// </summary>
    public static class BootstrapperLaunchActionHandler
    {
        public static LaunchAction Action { get; set; }

        /// <summary>
        /// Checks if the Bootstrapper is in Install Stage.
        /// </summary>
        /// <returns> Returns true if Install is enabled (i.e The boot strapper Action is Install)</returns>
        public static bool IsInstallEnabled()
        {
            // Every action other than Install is treated as the update flow.
            return Action == LaunchAction.Install;
        }

    }
}
