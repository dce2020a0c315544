// Stands in for the WiX engine API (WixToolset.BootstrapperApplicationApi): the enums that the
// bootstrapper application names. Where the application compares values, their order matters.
namespace WixToolset.BootstrapperApplicationApi
{
    /// <summary>Every action after Uninstall is an install-type action.</summary>
    public enum LaunchAction { Unknown, Uninstall, Install, UpdateReplace }

    public enum Display { None, Embedded, Passive, Full }

    /// <summary>The values of the Win32 message box results, so a UI hint maps onto them.</summary>
    public enum Result { Error = -1, None = 0, Ok = 1, Cancel = 2, Abort = 3, Retry = 4, Ignore = 5, Yes = 6, No = 7, Close = 8, TryAgain = 10, Continue = 11 }

    /// <summary>The more severe result comes later.</summary>
    public enum ApplyRestart { None, RestartRequired, RestartInitiated }

    public enum RegistrationType { None, Full }

    public enum PackageState { Absent, Present }

    public enum RequestState { None, Absent, Present, Repair }

    public enum RelatedOperation { None }

    public enum RelationType { None }

    public enum CacheResolveOperation { None, Download }

    public enum BOOTSTRAPPER_CACHEACQUIRECOMPLETE_ACTION { None, Retry }

    public enum BOOTSTRAPPER_EXECUTEPACKAGECOMPLETE_ACTION { None, Retry }

    public enum ErrorType { WindowsInstaller, HttpServerAuth, HttpProxyAuth }

    public enum InstallMessage { FatalExit, Error, Warning, User }

    public enum LogLevel { Standard, Error }
}
