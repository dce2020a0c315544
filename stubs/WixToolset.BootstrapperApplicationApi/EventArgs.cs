// Stands in for the WiX engine API (WixToolset.BootstrapperApplicationApi): one argument class per
// engine event, with the members that the bootstrapper application reads and sets.
using System;
using System.Collections.Generic;

namespace WixToolset.BootstrapperApplicationApi
{
    /// <summary>
    /// Every argument class here has a parameterless constructor and a public setter on each
    /// property. In WiX, the engine's values arrive through constructor arguments and most of them
    /// are read-only to handlers.
    /// </summary>
    public class HResultEventArgs : EventArgs
    {
        public int HResult { get; set; }
    }

    /// <summary>A handler that sets Cancel ends the engine's phase with ERROR_INSTALL_USEREXIT.</summary>
    public class CancellableHResultEventArgs : HResultEventArgs
    {
        public bool Cancel { get; set; }
    }

    public class StatusEventArgs : HResultEventArgs
    {
        /// <summary>
        /// Status can be set here. In WiX it is read-only and holds the HRESULT the engine reports.
        /// </summary>
        public int Status { get; set; }
    }

    public class DetectBeginEventArgs : CancellableHResultEventArgs
    {
        public bool Cached { get; set; }
        public RegistrationType RegistrationType { get; set; }
        public int PackageCount { get; set; }
    }

    public class DetectRelatedBundleEventArgs : CancellableHResultEventArgs
    {
        public string ProductCode { get; set; }
        public RelationType RelationType { get; set; }
        public string BundleTag { get; set; }
        public bool PerMachine { get; set; }
        public string Version { get; set; }
    }

    public class DetectRelatedMsiPackageEventArgs : CancellableHResultEventArgs
    {
        public string PackageId { get; set; }
        public string ProductCode { get; set; }
        public bool PerMachine { get; set; }
        public string Version { get; set; }
        public RelatedOperation Operation { get; set; }
    }

    public class DetectPackageCompleteEventArgs : StatusEventArgs
    {
        public string PackageId { get; set; }
        public PackageState State { get; set; }
    }

    public class DetectCompleteEventArgs : StatusEventArgs { }

    public class DetectUpdateBeginEventArgs : CancellableHResultEventArgs { }

    public class PlanBeginEventArgs : CancellableHResultEventArgs { }

    public class PlanPackageBeginEventArgs : CancellableHResultEventArgs
    {
        public string PackageId { get; set; }
        public PackageState CurrentState { get; set; }
        public RequestState State { get; set; }
    }

    public class PlanMsiFeatureEventArgs : CancellableHResultEventArgs { }

    public class PlanRelatedBundleEventArgs : CancellableHResultEventArgs
    {
        public string BundleId { get; set; }
        public RequestState State { get; set; }
    }

    public class PlanCompleteEventArgs : StatusEventArgs { }

    public class ApplyBeginEventArgs : CancellableHResultEventArgs { }

    public class ElevateBeginEventArgs : CancellableHResultEventArgs { }

    public class RegisterBeginEventArgs : CancellableHResultEventArgs { }

    public class ProgressEventArgs : CancellableHResultEventArgs { }

    public class CacheBeginEventArgs : CancellableHResultEventArgs { }

    public class CachePackageBeginEventArgs : CancellableHResultEventArgs
    {
        public string PackageId { get; set; }
    }

    public class CacheAcquireBeginEventArgs : CancellableHResultEventArgs
    {
        public string PackageOrContainerId { get; set; }
        public string PayloadId { get; set; }
    }

    public class CacheAcquireResolvingEventArgs : CancellableHResultEventArgs
    {
        public string PackageOrContainerId { get; set; }
        public CacheResolveOperation Action { get; set; }
    }

    public class CacheAcquireProgressEventArgs : CancellableHResultEventArgs
    {
        public long Progress { get; set; }
        public long Total { get; set; }
        public int OverallPercentage { get; set; }
    }

    public class CacheAcquireCompleteEventArgs : StatusEventArgs
    {
        public string PackageOrContainerId { get; set; }
        public BOOTSTRAPPER_CACHEACQUIRECOMPLETE_ACTION Action { get; set; }
    }

    public class CacheVerifyBeginEventArgs : CancellableHResultEventArgs { }

    public class CacheVerifyCompleteEventArgs : StatusEventArgs { }

    public class CacheCompleteEventArgs : StatusEventArgs { }

    public class ExecutePackageBeginEventArgs : CancellableHResultEventArgs
    {
        public string PackageId { get; set; }
        public bool ShouldExecute { get; set; }
    }

    public class ExecuteProgressEventArgs : CancellableHResultEventArgs
    {
        public int ProgressPercentage { get; set; }
        public int OverallPercentage { get; set; }
    }

    /// <summary>
    /// Result starts at None here. WiX fills it from the engine's recommended result, which it also
    /// exposes as Recommendation, a member this stub lacks.
    /// </summary>
    public class ExecuteMsiMessageEventArgs : HResultEventArgs
    {
        public InstallMessage MessageType { get; set; }
        public string Message { get; set; }
        public int UIHint { get; set; }
        public Result Result { get; set; }
    }

    public class ExecuteFilesInUseEventArgs : HResultEventArgs
    {
        public IList<string> Files { get; set; }
        public Result Result { get; set; }
    }

    public class ExecutePackageCompleteEventArgs : StatusEventArgs
    {
        public string PackageId { get; set; }
        public ApplyRestart Restart { get; set; }
        public BOOTSTRAPPER_EXECUTEPACKAGECOMPLETE_ACTION Action { get; set; }
    }

    public class ExecuteCompleteEventArgs : StatusEventArgs { }

    public class LaunchApprovedExeBeginEventArgs : CancellableHResultEventArgs { }

    /// <summary>
    /// As with the MSI message arguments, Result defaults to None here instead of the engine's
    /// recommendation.
    /// </summary>
    public class ErrorEventArgs : HResultEventArgs
    {
        public ErrorType ErrorType { get; set; }
        public string PackageId { get; set; }
        public int ErrorCode { get; set; }
        public string ErrorMessage { get; set; }
        public int UIHint { get; set; }
        public Result Result { get; set; }
    }

    public class ApplyCompleteEventArgs : StatusEventArgs
    {
        public ApplyRestart Restart { get; set; }
    }
}
