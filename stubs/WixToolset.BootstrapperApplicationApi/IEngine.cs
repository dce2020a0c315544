// Stands in for the WiX engine API (WixToolset.BootstrapperApplicationApi): what the bootstrapper
// application asks of the engine, and the command it was started with.
using System;

namespace WixToolset.BootstrapperApplicationApi
{
    public interface IEngine
    {
        /// <summary>Detect, Plan and Apply return at once; their events follow on the engine's thread.</summary>
        void Detect();
        void Plan(LaunchAction action);
        void Apply(IntPtr hwndParent);
        /// <summary>Throws when the variable is not set.</summary>
        string GetVariableString(string name);
        string GetVariableVersion(string name);
        int CompareVersions(string version1, string version2);
        string FormatString(string format);
        void Log(LogLevel level, string message);
        int SendEmbeddedProgress(int progressPercentage, int overallPercentage);
        int SendEmbeddedError(int errorCode, string message, int uiHint);
        void Quit(int exitCode);
    }

    public interface IBootstrapperCommand
    {
        LaunchAction Action { get; }
        Display Display { get; }
    }
}
