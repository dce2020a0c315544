/*
 * Drives a WiX bootstrapper UI through detect, plan, cache, execute and apply. It reacts to engine
 * events, moves a BA_STATE value through its stages and swaps the page view model on screen. The
 * constructor calls Subscribe, which attaches a handler to every engine event. Most handlers copy
 * CheckCanceled into args.Cancel, so a confirmed cancel stops the engine at its next callback.
 * Detect handlers set the installed, downgrade and repair flags, which OnPlan, OnPlanPackageBegin
 * and ExecuteLanmeza read later. Error, cache and execute handlers decide retries and fill
 * InstallFailureContext, which ReportIfInstallationFailed sends once per attempt;
 * BeginInstallAttempt opens a new attempt before each retry detect.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.Reflection;
using System.Threading.Tasks;
using System.Timers;
using System.Windows.Shell;
using BA.Tools;
using static BA.Tools.Enums;
using BA.Views;
using WixToolset.BootstrapperApplicationApi;

namespace BA.ViewModels
{
    /// <summary>
    /// Engine callbacks, Task.Run bodies and a timer thread all touch this state. Only the cancel
    /// flag is locked. Window events are raised through Invoke on the bootstrapper dispatcher,
    /// except in OnCloseAsync.
    /// </summary>
    public class MainWindowModel : BaseViewModel
    {
        /// <summary>
        /// Stages are compared with &lt; and &gt;=, so the code depends on BA_STATE members being
        /// declared in stage order.
        /// </summary>
        private BA_STATE _state;
        private BaseViewModel _selectedViewModel;
        private BaseViewModel _modalViewModel;
        private bool _isInstalled;
        private TaskbarItemProgressState _progressState;
        /// <summary>
        /// Set during related MSI detection when this bundle's version is lower than the related
        /// package's version or the installed executable's file version. OnPlan then fails any
        /// install-type action with the newer-version message.
        /// </summary>
        private bool _isDowngrading = false;
        /// <summary>
        /// Set by a download failure in HandleCacheAcquireComplete and by a corrupted-cache error
        /// in OnError. With the full UI, OnDetectComplete plans again at once when this or
        /// _forceRetry is set, and both are cleared there and in OnPlan.
        /// </summary>
        private bool _isRetryAvailable;
        /// <summary>
        /// Set only after a successful old-version cleanup in OnError. When that apply still fails,
        /// OnApplyComplete starts a background retry through OnRetry(false) instead of showing the
        /// final page.
        /// </summary>
        private bool _forceRetry;
        /// <summary>
        /// Takes each package's restart value; OnApplyComplete raises it to the apply's restart
        /// value when that one is higher.
        /// </summary>
        private ApplyRestart _restartResult;
        /// <summary>
        /// A non-empty message on its own makes IsApplyFailed report failure. OnError clears it for
        /// Retry, TryAgain and Ignore, and a retry plan in OnDetectComplete clears it too.
        /// </summary>
        private string _errorMessage;
        private int _applyStatus;
        private int _applyHResult;
        /// <summary>
        /// True while the engine runs a package with ShouldExecute false. During that time
        /// CheckCanceled reports false, so a confirmed cancel does not cancel the rollback.
        /// </summary>
        private bool _isRollBack;
        private bool _isCancelled;

        // True when detection found the MSI registered but Lanmeza.exe is missing (ghost install).
        // In that case we force-repair so the installer restores the file.
        private bool _needsRepair;

        /// <summary>
        /// Download retry counts per package or container id. Keys are added only in
        /// OnCacheAcquireResolving for download operations, counts rise in
        /// HandleCacheAcquireComplete up to 3, and OnApplyBegin clears the map, so the limit holds
        /// per apply.
        /// </summary>
        private Dictionary<string, int> _downloadRetries = new Dictionary<string, int>();
        private readonly object CancelledLocker = new object();
        /// <summary>
        /// Product codes of related bundles that detection reported as not per-machine.
        /// OnDetectBegin clears the set at every detect.
        /// </summary>
        private readonly HashSet<string> _perUserRelatedBundles = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Per-user related bundles already planned in the current plan, cleared in OnPlanBegin.
        /// OnPlanRelatedBundle uses this set with the one above to drop repeated reports.
        /// </summary>
        private readonly HashSet<string> _plannedRelatedBundles = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        // Guards against double reporting of the same installation attempt
        private bool _attemptReported;

        /// <summary>
        /// Non-zero status of a failed detect or plan, stored by FailBeforeApply and reset by
        /// BeginInstallAttempt. A non-zero value tells ReportIfInstallationFailed to report that
        /// status instead of the apply result.
        /// </summary>
        private int _preApplyFailureStatus;

        public BA_STATE State 
        {
            get => _state;
            private set
            {
                // The checks compare the old value before it is overwritten. Crossing into
                // planning enables the close button and crossing into executing disables it.
                // Because of the else-if, a single jump from below planning straight to executing
                // or later only raises the enable event.
                if (_state < BA_STATE.BA_STATE_PLANNING && value >= BA_STATE.BA_STATE_PLANNING)
                {
                    EnableCloseButton();
                }
                else if(_state < BA_STATE.BA_STATE_EXECUTING && value >= BA_STATE.BA_STATE_EXECUTING)
                {
                    DisableCloseButton();
                }
                _state = value;
                OnPropertyChanged("State");
            }
        }
        public BaseViewModel SelectedViewModel
        {
            get => _selectedViewModel;
            set
            {
                _selectedViewModel = value;
                OnPropertyChanged("SelectedViewModel");
            }
        }
        public BaseViewModel ModalViewModel
        {
            get => _modalViewModel;
            set
            {
                _modalViewModel = value;
                OnPropertyChanged("ModalViewModel");
                // IsModalOpen is derived from ModalViewModel, so both change notifications are
                // raised.
                OnPropertyChanged("IsModalOpen");
            }
        }
        public bool IsModalOpen => ModalViewModel != null;
        public string Copyright { get; }
        public BootstrapperApplication Bootstrapper { get; private set; }
        public bool IsInstalled 
        {
            get => _isInstalled;
            private set
            {
                _isInstalled = value;
                OnPropertyChanged("IsInstalled");
            }
        }
        public TaskbarItemProgressState TaskbarProgressState 
        {
            get => _progressState;
            set
            {
                _progressState = value;
                OnPropertyChanged("TaskbarProgressState");
            }
        }
        public bool IsCancelConfirmed { get; set; }
        /// <summary>
        /// The getter reads under CancelledLocker and returns false during rollback even after a
        /// confirmed cancel. Handlers that copy it into args.Cancel therefore let rollback finish,
        /// while the setter still stores the raw flag.
        /// </summary>
        public bool CheckCanceled 
        {
            get
            {
                lock (CancelledLocker)
                {
                    return !IsRollBack && _isCancelled;
                }
            }
            set
            {
                lock (CancelledLocker)
                {
                    _isCancelled = value;
                }
            }
        }
        public bool IsRetryAvailable => _isRetryAvailable;

        public event EventHandler<CloseEventArgs> CloseEvent;
        public event EventHandler<EnableCloseButtonEventArgs> EnableCloseButtonEvent;

        public int ApplyStatus 
        { 
            get => _applyStatus; 
            set    
            { 
                _applyStatus = value;
                OnPropertyChanged("ApplyStatus");
            }      
        }

        private bool IsRollBack => _isRollBack;

        public bool IsUninstalled { get; private set; }

        /// <summary>
        /// Each busy-installer retry in WaitForOtherMsiInstall waits up to 15 seconds for Windows
        /// Installer to become free and then pauses 2 more. At most 4 such retries are made per
        /// attempt, and BeginInstallAttempt resets the counter.
        /// </summary>
        static readonly TimeSpan MsiBusyWaitPerRetry = TimeSpan.FromSeconds(15);
        static readonly TimeSpan MsiBusyRetryDelay = TimeSpan.FromSeconds(2);
        const int MaxMsiBusyRetries = 4;
        int _msiBusyRetries;
        /// <summary>
        /// Starts at 1 and is increased by BeginInstallAttempt, so the first attempt it opens is
        /// numbered 2.
        /// </summary>
        int _installAttempt = 1;

        public MainWindowModel(BootstrapperApplication bootstrapper)
        {
            // Handlers are attached in the constructor, so every engine event raised after
            // construction reaches this model. The preparing page is shown until detection
            // completes.
            Bootstrapper = bootstrapper;
            Subscribe();
            SelectedViewModel = new PreparingPageViewModel();
            BalRetry.BalRetryInitialize(3, 3000);

            var copyright = Assembly.GetExecutingAssembly().GetCustomAttribute<AssemblyCopyrightAttribute>();
            Copyright = copyright.Copyright;
        }

        /// <summary>
        /// Reports when an installation attempt ends in failure.
        /// </summary>
        public void ReportIfInstallationFailed()
        {
            try
            {
                // Computed before details are read — those can change state
                var failedBeforeApply = _preApplyFailureStatus != 0;
                // Taken once, so the skip checks and the report all see the same failure context.
                var context = InstallFailureContext.Snapshot();
                // Nothing is sent when this attempt was already reported, when neither a pre-apply
                // nor an apply failure exists, when the user cancelled, or when OnPlan recorded
                // the newer-version reason. For example, apply status 0x80070642 with no pre-apply
                // failure counts as a user cancel and sends nothing.
                if (_attemptReported
                    || (!failedBeforeApply && !IsApplyFailed())
                    || IsUserCancelled(failedBeforeApply)
                    || context.Reason == InstallFailureReport.ReasonNewerVersion)
                {
                    return;
                }
                // Set before the report is built, so a second call in the same attempt returns
                // early even if building or sending the report throws.
                _attemptReported = true;

                // A detect or plan failure reports its own status. Apply-time fields such as
                // ApplyHResult and the UI message are filled only for failures during apply.
                var failureStatus = failedBeforeApply ? _preApplyFailureStatus : _applyStatus;

                string statusMessage = null;
                try
                {
                    statusMessage = Hresult.GetErrorMessage(failureStatus);
                }
                catch
                {
                    // Never block reporting because of a formatting issue
                }

                IReadOnlyList<string> cachePaths = null;
                bool? cachePathRedirected = null;
                try
                {
                    // Uses the failed package's cache folder and falls back to the last package
                    // that raised an error. When both ids are null, the folder name is null too.
                    var pathInfo = PathDiagnostics.GetPackageCachePaths(
                        GetPackageCacheFolderName(context.FailedPackageId ?? context.LastErrorPackageId));
                    cachePaths = PathDiagnostics.Describe(pathInfo, out var redirect);
                    cachePathRedirected = redirect;
                    // Cache paths can contain the user profile path
                    var userProfile = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
                    cachePaths = cachePaths.Select(p => CrashDiagnostics.MaskUserProfileInText(p, userProfile)).ToList();
                    foreach (var path in cachePaths)
                    {
                        EvvaTra.TrackDebug("Cache path: " + path);
                    }
                }
                catch
                {
                    // Path collection is best-effort
                }

                EvvaTra.TrackInstallFailure(new InstallFailureReport
                {
                    Context = context,
                    Attempt = _installAttempt,
                    ApplyStatus = failureStatus,
                    ApplyHResult = failedBeforeApply ? 0 : _applyHResult,
                    Action = BootstrapperLaunchActionHandler.Action != LaunchAction.Unknown
                        ? BootstrapperLaunchActionHandler.Action.ToString()
                        : EvvaTra.Command?.Action.ToString(),
                    Display = EvvaTra.Command?.Display.ToString(),
                    StatusMessage = statusMessage,
                    UiErrorMessage = failedBeforeApply ? null : _errorMessage,
                    Antivirus = GetAntivirusNames(),
                    CachePaths = cachePaths,
                    CachePathRedirected = cachePathRedirected
                });
            }
            catch
            {
                // Reporting must never affect the installation flow
            }
        }

        /// <summary>
        /// The user-exit status counts only for apply failures, because a pre-apply status comes
        /// from detect or plan. Otherwise the raw cancel flag is read rather than CheckCanceled, so
        /// a cancel confirmed before a rollback still counts.
        /// </summary>
        bool IsUserCancelled(bool failedBeforeApply)
        {
            if (!failedBeforeApply && _applyStatus == unchecked((int)0x80070642)) // ERROR_INSTALL_USEREXIT
            {
                return true;
            }
            lock (CancelledLocker)
            {
                return _isCancelled;
            }
        }

        /// <summary>
        /// Marks the start of a new installation attempt.
        /// </summary>
        private void BeginInstallAttempt()
        {
            try
            {
                // Resets all per-attempt reporting and busy-retry state. OnRetry calls it before
                // each new detect.
                _installAttempt++;
                _attemptReported = false;
                _preApplyFailureStatus = 0;
                _msiBusyRetries = 0;
                InstallFailureContext.Reset();
            }
            catch
            {
                // Reporting must never affect the installation flow
            }
        }

        static IReadOnlyList<string> GetAntivirusNames()
        {
            try
            {
                // WMI query may hang on a broken CIM provider
                var task = Task.Run(QueryAntivirusNames);
                // The WMI query runs on a worker task with a 5-second wait. On timeout an empty
                // list is returned and the task is left to finish on its own.
                return task.Wait(TimeSpan.FromSeconds(5)) ? task.Result : new List<string>();
            }
            catch
            {
                return new List<string>();
            }
        }

        static IReadOnlyList<string> QueryAntivirusNames()
        {
            var names = new List<string>();
            try
            {
                // Queries Security Center's WMI namespace. Entries without a display name are
                // skipped, and any WMI failure yields the names collected so far.
                var scope = new ManagementScope(@"root\SecurityCenter2");
                var query = new ObjectQuery("SELECT displayName FROM AntiVirusProduct");
                var options = new EnumerationOptions { Timeout = TimeSpan.FromSeconds(5) };
                using (var searcher = new ManagementObjectSearcher(scope, query, options))
                {
                    foreach (var item in searcher.Get().Cast<ManagementObject>())
                    {
                        var name = item["displayName"]?.ToString();
                        if (!string.IsNullOrEmpty(name))
                        {
                            names.Add(name);
                        }
                    }
                }
            }
            catch
            {
                // Best-effort, WMI may be unavailable
            }
            return names;
        }

        /// <summary>
        /// Deletes the .msi files directly inside LocalApplicationData\Package Cache\&lt;folder&gt;
        /// for the package; subfolders are not touched. OnError calls it for a corrupted cached
        /// package, so the next attempt does not reuse those files. Every failure is only logged.
        /// </summary>
        static void DeleteCachedPackage(string packageId)
        {
            try
            {
                var folderName = GetPackageCacheFolderName(packageId);
                if (string.IsNullOrEmpty(folderName))
                {
                    EvvaTra.TrackDebug($"Cache folder of package {packageId} is unknown, nothing deleted.");
                    return;
                }
                var cacheFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), @"Package Cache", folderName);
                if (!Directory.Exists(cacheFolder))
                {
                    EvvaTra.TrackDebug($"Cache folder not found: {cacheFolder}");
                    return;
                }
                foreach (var file in Directory.GetFiles(cacheFolder, "*.msi", SearchOption.TopDirectoryOnly))
                {
                    File.Delete(file);
                    EvvaTra.TrackDebug($"Deleted corrupted cached MSI: {file}");
                }
            }
            catch (Exception ex)
            {
                EvvaTra.TrackDebug($"Failed to clean cached MSI: {ex.Message}");
            }
        }

        /// <summary>
        /// Cache folders that the installer itself is using; cleanup must not delete them.
        /// </summary>
        static List<string> GetRunningCacheFolders(string packageId)
        {
            var keep = new List<string>();
            // Each engine variable is read separately; a failed read is logged and skipped, and a
            // value already in the list is not added again (case-insensitive). The result is the
            // list of folders that LanmezaOldVersionCleaner.DeleteLanmeza must keep.
            foreach (var variable in new[] { "WixBundleId", "WixBundleProviderKey" })
            {
                try
                {
                    var value = EvvaTra.BootstrapperEngine.GetVariableString(variable);
                    if (!string.IsNullOrEmpty(value) && !keep.Contains(value, StringComparer.OrdinalIgnoreCase))
                    {
                        keep.Add(value);
                    }
                }
                catch (Exception ex)
                {
                    EvvaTra.TrackDebug($"Failed to read {variable}: {ex.Message}");
                }
            }
            // The cache folder of the package that is currently installing
            var packageCacheFolder = GetPackageCacheFolderName(packageId);
            if (!string.IsNullOrEmpty(packageCacheFolder))
            {
                keep.Add(packageCacheFolder);
            }
            EvvaTra.TrackDebug("Cleanup keeps cache folders: " + string.Join(", ", keep));
            return keep;
        }

        /// <summary>
        /// Builds the folder name as ProductCode + "v" + Version; for example, product code P with
        /// version 1.2.3 gives "Pv1.2.3". Returns null for an empty or unknown id, for a package
        /// missing either value, or when the bundle data cannot be read.
        /// </summary>
        static string GetPackageCacheFolderName(string packageId)
        {
            if (string.IsNullOrEmpty(packageId))
            {
                return null;
            }
            try
            {
                var data = new BootstrapperApplicationData();
                if (data.Bundle.Packages.TryGetValue(packageId, out var package)
                    && !string.IsNullOrEmpty(package.ProductCode)
                    && !string.IsNullOrEmpty(package.Version))
                {
                    return package.ProductCode + "v" + package.Version;
                }
            }
            catch (Exception ex)
            {
                EvvaTra.TrackDebug($"Failed to read package data for {packageId}: {ex.Message}");
            }
            return null;
        }

        public void OnMainWindowClosing(object sender, CancelEventArgs e)
        {
            try
            {
                EvvaTra.TrackDebug(System.Reflection.MethodBase.GetCurrentMethod().Name);
                // Opens a web page in the default browser only when an install-type run is closed
                // before planning begins. A failed launch is logged and the window still closes.
                if (BootstrapperLaunchActionHandler.IsInstallEnabled() && State < BA_STATE.BA_STATE_PLANNING)
                {
                    Process.Start(new ProcessStartInfo("https://static.messenger.example/before-you-go/?src=fail1.0") { UseShellExecute = true });
                }
            }
            catch (Exception)
            {
                EvvaTra.TrackDebug("Can't start default browser.");
            }
        }

        public void OnPlan()
        {
            EvvaTra.TrackDebug(System.Reflection.MethodBase.GetCurrentMethod().Name + " action = " + BootstrapperLaunchActionHandler.Action + " isDowngrading = " + _isDowngrading);
            // Only a detected state may start planning. A second call after planning begins is
            // ignored because State has already moved on.
            if (State != BA_STATE.BA_STATE_DETECTED)
            {
                EvvaTra.TrackDebug($"{System.Reflection.MethodBase.GetCurrentMethod().Name} ignored, state = {State}");
                return;
            }
            _isRetryAvailable = false;
            _forceRetry = false;
            State = BA_STATE.BA_STATE_PLANNING;
            // Relies on LaunchAction order: any action declared after Uninstall counts as an
            // install-type action for tracking and the downgrade check.
            var isInstallAction = BootstrapperLaunchActionHandler.Action > LaunchAction.Uninstall;
            if (isInstallAction)
            {
                Mixpanel.TrackInstallationStarts();
            }

            // A downgrade ends at plan time without calling the engine. Recording the
            // newer-version reason keeps ReportIfInstallationFailed from sending a report for it.
            if (_isDowngrading && isInstallAction)
            {
                _errorMessage = Localization.GetString(LOCALIZATION_KEY.NEWER_VERSION);
                EvvaTra.TrackDebug("A newer version of this product is installed.");
                InstallFailureContext.RecordFailure("plan", null, 0);
                InstallFailureContext.RecordReason(InstallFailureReport.ReasonNewerVersion);
                Mixpanel.TrackInstallationEnds("Fail", "A newer version of this product is installed.");
                State = BA_STATE.BA_STATE_FAILED;
                SelectedViewModel = new FinalPageViewModel(this, _errorMessage);
                return;
            }
            SelectedViewModel = new ProgressPageViewModel(this);
            // Planning is started on a worker thread. If Plan throws while the action is still
            // Unknown, the action becomes Uninstall or Install to match the command, and Plan is
            // called once more.
            Task.Run(() =>
            { 
                try
                {
                    EvvaTra.BootstrapperEngine.Plan(BootstrapperLaunchActionHandler.Action);
                }
                catch (Exception e)
                {
                    EvvaTra.TrackDebug(e.Message);
                    if (BootstrapperLaunchActionHandler.Action == LaunchAction.Unknown)
                    {
                        BootstrapperLaunchActionHandler.Action = EvvaTra.Command.Action == LaunchAction.Uninstall ? LaunchAction.Uninstall : LaunchAction.Install;
                        EvvaTra.TrackDebug($"Unknown action, try to {BootstrapperLaunchActionHandler.Action}");
                        EvvaTra.BootstrapperEngine.Plan(BootstrapperLaunchActionHandler.Action);
                    }
                }
            });
        }

        /// <summary>
        /// Entry point for the window's exit request. It runs the asynchronous cancel-or-close
        /// decision in CancelAsync.
        /// </summary>
        public async void ExitExecuteAsync()
        {
            await CancelAsync();
        }
     
        public void OnRetry(bool userInitiated = true)
        {
            // Only a retry the user starts clears the cancel flags. The background retry from
            // OnApplyComplete leaves them as they are.
            if (userInitiated)
            {
                CheckCanceled = false;
                IsCancelConfirmed = false;
            }
            // A (new) detect is a new installation attempt, also after background retries
            BeginInstallAttempt();
            EvvaTra.BootstrapperEngine.Detect();
        }

        async Task<Result> ShowCancelModalAsync()
        {
            // An existing cancel is confirmed without asking again. Otherwise the answer sets both
            // flags, so answering No also clears them.
            if (CheckCanceled)
            {
                return await Task.FromResult(Result.Yes);
            }
            var result = await ViewModels.ModalViewModel.ShowModalAsync(Localization.GetString(LOCALIZATION_KEY.CANCEL_CAPTION), Localization.GetString(LOCALIZATION_KEY.CANCEL_CONFIRMATION), this);
            CheckCanceled = (result == Result.Yes);           
            IsCancelConfirmed = (result == Result.Yes);
            return result;
        }

        private void OnClose()
        {
            // Between planning and cached, closing first asks the user to confirm. Outside that
            // range the close is marked confirmed and CloseEvent is raised on the dispatcher.
            if (State >= BA_STATE.BA_STATE_PLANNING && State < BA_STATE.BA_STATE_CACHED)
            {
                PromptCancel();
            }
            else
            {
                IsCancelConfirmed = true;
                Invoke(() => CloseEvent?.Invoke(this, new CloseEventArgs()));
            }
        }

        private async Task OnCloseAsync()
        {
            // Uses a different window than OnClose: it closes at once before planning or from
            // executing on, and raises CloseEvent on the calling thread rather than through
            // Invoke.
            if (State < BA_STATE.BA_STATE_PLANNING || State >= BA_STATE.BA_STATE_EXECUTING)
            {
                IsCancelConfirmed = true;
                CloseEvent?.Invoke(this, new CloseEventArgs());
            }
            else
            {
                await ShowCancelModalAsync();
            }
        }

        private void SetTaskbarButtonState(Result result)
        {
            // Cancel shows as paused and Error as the red error state. Every other result shows as
            // normal progress.
            if (result == Result.Cancel)
            {
                TaskbarProgressState = TaskbarItemProgressState.Paused;
            }
            else if (result == Result.Error)
            {
                TaskbarProgressState = TaskbarItemProgressState.Error;
            }
            else
            {
                TaskbarProgressState = TaskbarItemProgressState.Normal;
            }
        }

        private void ExecuteLanmeza()
        {
            EvvaTra.TrackDebug(System.Reflection.MethodBase.GetCurrentMethod().Name);
            // The app is launched only after a fresh install or a ghost-install repair, because
            // _isInstalled reflects a full registration found at detect. Uninstall runs never
            // launch it.
            if ((_isInstalled && !_needsRepair) || BootstrapperLaunchActionHandler.Action == LaunchAction.Uninstall)
            {
                EvvaTra.TrackDebug(System.Reflection.MethodBase.GetCurrentMethod().Name + " Lanmeza is already installed, will not be executed");
                return;
            }
            // Skipped when IsPreferSystem32ImagesSet reports the setting; the log message gives
            // the reason.
            if (LanmezaCAApiProvider.IsPreferSystem32ImagesSet())
            {
                EvvaTra.TrackDebug("System32 image preference detected. Skipping Lanmeza launch to prevent crash due to incorrect system libraries.");
                return;
            }
            var path = string.Empty;
            try
            {
                var filePath = GetLanmezaExePath();
                path = Path.GetDirectoryName(filePath);
                // Started with the "AfterInstallation BurnInstaller" arguments and the
                // executable's own folder as working directory. Any start failure is logged and
                // tracked as an error.
                if (Process.Start(new ProcessStartInfo()
                {
                    Arguments = "AfterInstallation BurnInstaller",
                    FileName = filePath,
                    WorkingDirectory = path
                }) != null)
                {
                    EvvaTra.TrackDebug("Lanmeza run successful");
                }

            }
            catch (Exception ex)
            {
                EvvaTra.TrackDebug($"Run Lanmeza failed Path: {path} Error: {ex.Message}");
                EvvaTra.TrackError("Can't run Lanmeza process.");
            }
        }

        private void PromptCancel()
        {
            if (CheckCanceled)
            {
                return;
            }
            // A Yes answer sets the cancel, the cancelled message and a confirmed close. Inside
            // the planning-to-cached range OnClose calls back here and returns at the
            // CheckCanceled check, so the window stays open and the engine sees the cancel at its
            // next callback.
            Result result = ViewModels.ModalViewModel.ShowModalSync(Localization.GetString(LOCALIZATION_KEY.CANCEL_CAPTION), Localization.GetString(LOCALIZATION_KEY.CANCEL_CONFIRMATION), 4, this); // MB_YESNO
            CheckCanceled = (result == Result.Yes);
            if (result == Result.Yes)
            {
                IsCancelConfirmed = true;
                _errorMessage = Localization.GetString(LOCALIZATION_KEY.OPERATION_CANCELED);
                OnClose();
            }
        }

        private void Cancel()
        {
            // From cached onward, or once a cancel is confirmed, this closes. Earlier states ask
            // first. The timer in OnApplyComplete calls this after a successful apply.
            if (State >= BA_STATE.BA_STATE_CACHED || IsCancelConfirmed)
            {
                OnClose();
            }
            else
            {
                PromptCancel();
            }
        }

        private async Task<Result> CancelAsync()
        {
            // From executing onward, or once confirmed, it closes and returns No. Otherwise it
            // returns the user's answer from the cancel dialog.
            if (State >= BA_STATE.BA_STATE_EXECUTING || IsCancelConfirmed)
            {
                await OnCloseAsync();
                return await Task.FromResult(Result.No);
            }
            return await ShowCancelModalAsync();
        }

        private void Subscribe()
        {
            Bootstrapper.DetectBegin += OnDetectBegin;
            Bootstrapper.DetectRelatedBundle += OnDetectRelatedBundle;
            Bootstrapper.DetectRelatedMsiPackage += OnDetectRelatedMsiPackage;
            Bootstrapper.DetectPackageComplete += OnDetectPackageComplete;
            Bootstrapper.DetectComplete += OnDetectComplete;
            Bootstrapper.DetectUpdateBegin += OnDetectUpdateBegin;
            Bootstrapper.PlanBegin += OnPlanBegin;
            Bootstrapper.PlanComplete += OnPlanComplete;
            Bootstrapper.PlanPackageBegin += OnPlanPackageBegin;
            // These inline handlers only forward the cancel flag. The CacheAcquireBegin handler
            // also starts BalRetry tracking for the package or container and payload.
            Bootstrapper.PlanMsiFeature += (sender, args) => { args.Cancel = CheckCanceled; };
            Bootstrapper.PlanRelatedBundle += OnPlanRelatedBundle;
            Bootstrapper.CacheVerifyBegin += (sender, args) => { args.Cancel = CheckCanceled; };
            Bootstrapper.CacheAcquireBegin += (sender, args) =>
            {
                BalRetry.BalRetryStartPackage(BALRETRY_TYPE.CACHE, args.PackageOrContainerId, args.PayloadId);
                args.Cancel = CheckCanceled;
            };
            Bootstrapper.CachePackageBegin += OnCachePackageBegin;
            Bootstrapper.CacheBegin += (sender, args) => { args.Cancel = CheckCanceled; };
            Bootstrapper.CacheAcquireResolving += OnCacheAcquireResolving;
            Bootstrapper.CacheAcquireProgress += OnCacheAcquireProgress;
            Bootstrapper.CacheAcquireComplete += OnCacheAcquireComplete;
            Bootstrapper.CacheVerifyComplete += OnCacheVerifyComplete;
            Bootstrapper.CacheComplete += OnCacheComplete;
            Bootstrapper.ApplyBegin += OnApplyBegin;
            Bootstrapper.ApplyComplete += OnApplyComplete;
            Bootstrapper.ExecutePackageBegin += OnExecutePackageBegin;
            Bootstrapper.ExecutePackageComplete += OnExecutePackageComplete;
            Bootstrapper.ExecuteFilesInUse += OnExecuteFilesInUse;
            Bootstrapper.ExecuteComplete += OnExecuteComplete;
            Bootstrapper.ExecuteMsiMessage += OnExecuteMsiMessage;
            Bootstrapper.Error += OnError;
            Bootstrapper.Progress += (sender, args) => { args.Cancel = CheckCanceled; };
            Bootstrapper.LaunchApprovedExeBegin += (sender, args) => { args.Cancel = CheckCanceled; };
            Bootstrapper.RegisterBegin += (sender, args) => { args.Cancel = CheckCanceled; };
            Bootstrapper.ElevateBegin += (sender, args) => { args.Cancel = CheckCanceled; };
        }

        private void EnableCloseButton()
        {
            Invoke(() => EnableCloseButtonEvent?.Invoke(this, new EnableCloseButtonEventArgs(true)));
        }

        private void DisableCloseButton()
        {
            Invoke(() =>  EnableCloseButtonEvent?.Invoke(this, new EnableCloseButtonEventArgs(false)));
        }

        private void Invoke(Action action)
        {
            try
            {
                // Runs the action synchronously on the bootstrapper dispatcher. Failures are
                // swallowed and logged only while State is neither APPLIED nor EXECUTED.
                EvvaTra.BootstrapperDispatcher.Invoke(action);
            }
            catch (Exception ex)
            {
                if (State != BA_STATE.BA_STATE_APPLIED && State != BA_STATE.BA_STATE_EXECUTED)
                {
                    EvvaTra.TrackDebug(ex.Message);
                }
            }
        }

        /// <summary>
        /// A non-empty error message counts as failure even when the status succeeded. When Retry
        /// or Ignore clears the message, the status alone decides.
        /// </summary>
        bool IsApplyFailed() => !string.IsNullOrEmpty(_errorMessage) || !Hresult.Succeeded(_applyStatus);

        private void OnDetectBegin(object sender, DetectBeginEventArgs args)
        {
            EvvaTra.TrackDebug(System.Reflection.MethodBase.GetCurrentMethod().Name + " registrationType = " + args.RegistrationType + " packageCount =  " + args.PackageCount + " cahced = " + args.Cached);
            // Only a full registration counts as installed. The repair flag and per-user set are
            // reset so that each detect, including retries, starts from fresh values.
            IsInstalled = RegistrationType.Full == args.RegistrationType;
            _needsRepair = false;
            _perUserRelatedBundles.Clear();
            args.HResult = 0;
            args.Cancel = CheckCanceled;
        }

        private void OnDetectRelatedBundle(object sender, DetectRelatedBundleEventArgs args)
        {
            // Only bundles that are not per-machine are recorded; OnPlanRelatedBundle uses the set
            // to drop repeated reports.
            if (!args.PerMachine)
            {
                _perUserRelatedBundles.Add(args.ProductCode);
            }
            EvvaTra.TrackDebug(System.Reflection.MethodBase.GetCurrentMethod().Name + " relationType = "+ args.RelationType + " bundle tag = " + args.BundleTag + " version = " + args.Version + " product code = " + args.ProductCode + " cancel = " + CheckCanceled);
        }

        private void OnDetectRelatedMsiPackage(object sender, DetectRelatedMsiPackageEventArgs args)
        {
            EvvaTra.TrackDebug(System.Reflection.MethodBase.GetCurrentMethod().Name + " operation = " + args.Operation + " packageId = " + args.PackageId + " product code = " + args.ProductCode + " per machine = " + args.PerMachine + " version = " + args.Version);
            args.Cancel = CheckCanceled;
            // This bundle's version is compared with the related package's version; -1 means this
            // bundle is older, so it counts as a downgrade and the file checks are skipped.
            var installedVersion = EvvaTra.BootstrapperEngine.GetVariableVersion("WixBundleVersion").ToString();
            _isDowngrading = EvvaTra.BootstrapperEngine.CompareVersions(installedVersion, args.Version) == -1;
            if (_isDowngrading)
            {
                return;
            }

            // Ghost install detection: if Lanmeza.exe is missing but MSI is registered, force repair
            var existingLanmezaPath = GetLanmezaExePath();
            if (File.Exists(existingLanmezaPath))
            {
                try
                {
                    var fileVersionInfo = FileVersionInfo.GetVersionInfo(existingLanmezaPath);
                    var displayVersion = $"{fileVersionInfo.FileMajorPart}.{fileVersionInfo.FileMinorPart}.{fileVersionInfo.FileBuildPart}.{fileVersionInfo.FilePrivatePart}";
                    EvvaTra.TrackDebug($"Found Lanmeza.exe version: {displayVersion}, current installer version: {installedVersion}");
                    _isDowngrading = EvvaTra.BootstrapperEngine.CompareVersions(installedVersion, displayVersion) == -1;
                }
                catch (Exception ex)
                {
                    EvvaTra.TrackDebug($"Error checking Lanmeza.exe version: {ex.Message}");
                }
            }
            else
            {
                EvvaTra.TrackDebug($"Lanmeza.exe not found at: {existingLanmezaPath}");
                _needsRepair = true;
                EvvaTra.TrackDebug("Ghost install detected: MSI registered but Lanmeza.exe missing. Will force repair.");
            }
        }

        private void OnDetectPackageComplete(object sender, DetectPackageCompleteEventArgs args)
        {
            EvvaTra.TrackDebug(System.Reflection.MethodBase.GetCurrentMethod().Name + " state = " + args.State + " packID = " + args.PackageId + " action = " + EvvaTra.Command.Action + " packageName = " +  EvvaTra.BootstrapperEngine.GetVariableString("PlanPackageName"));
            // Only the package named by the PlanPackageName variable is considered. For it, the
            // launch action is copied from the command line.
            if (EvvaTra.BootstrapperEngine.GetVariableString("PlanPackageName") != args.PackageId)
            {
                return;
            }
            BootstrapperLaunchActionHandler.Action = EvvaTra.Command.Action;

            // Additional ghost install detection
            if (args.State == PackageState.Present && !_needsRepair)
            {
                var lanmezaExePath = GetLanmezaExePath();
                if (!File.Exists(lanmezaExePath))
                {
                    _needsRepair = true;
                    EvvaTra.TrackDebug($"Ghost install detected: {args.PackageId} is registered but Lanmeza.exe is missing. Will force repair.");
                }
            }
        }

        /// <summary>
        /// Determines the path to Lanmeza.exe from the current InstallFolder variable.
        /// </summary>
        static string GetLanmezaExePath()
        {
            string installFolder = null;
            // An engine that is null or a failed format leaves the folder empty, which falls
            // through to the default per-user folder below.
            try { installFolder = EvvaTra.BootstrapperEngine?.FormatString("[InstallFolder]"); } catch (Exception ex) { EvvaTra.TrackDebug($"Failed to read InstallFolder: {ex.Message}"); }
            if (string.IsNullOrWhiteSpace(installFolder))
            {
                // With no InstallFolder, the default per-user folder is
                // LocalApplicationData\Lanmeza.
                installFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Lanmeza");
            }
            return Path.Combine(installFolder, "Lanmeza.exe");
        }

        private void OnDetectComplete(object sender, DetectCompleteEventArgs args)
        {
            EvvaTra.TrackDebug(System.Reflection.MethodBase.GetCurrentMethod().Name + " command = " + EvvaTra.Command.Action + " display = " + EvvaTra.Command.Display + " status = " + args.Status + " action = " +  BootstrapperLaunchActionHandler.Action);
            // After a successful detect an Unknown action is resolved. Without the full UI, Plan
            // starts at once. With the full UI it also starts at once when a retry is pending; in
            // that case the error message and statuses are cleared so the new attempt is judged on
            // its own result. Otherwise the welcome page waits for the user to reach OnPlan.
            if (Hresult.Succeeded(args.Status))
            {
                if (BootstrapperLaunchActionHandler.Action == LaunchAction.Unknown)
                {
                    BootstrapperLaunchActionHandler.Action = EvvaTra.Command.Action == LaunchAction.Uninstall ? LaunchAction.Uninstall : LaunchAction.Install;
                }
                State = BA_STATE.BA_STATE_DETECTED;
                if (Display.Full != EvvaTra.Command.Display)
                {
                    EvvaTra.BootstrapperEngine.Plan(BootstrapperLaunchActionHandler.Action);
                }
                else if (_isRetryAvailable || _forceRetry)
                {
                    EvvaTra.BootstrapperEngine.Plan(BootstrapperLaunchActionHandler.Action);
                    _isRetryAvailable = false;
                    _forceRetry = false;
                    _errorMessage = string.Empty;
                    _applyStatus = 0;
                    _applyHResult = 0;
                    if (BootstrapperLaunchActionHandler.Action > LaunchAction.Uninstall)
                    {
                        Mixpanel.TrackInstallationStarts();
                    }
                }
                else
                {
                    SelectedViewModel = new WelcomePageViewModel(this);
                }
            }
            else
            {
                EvvaTra.TrackDebug("Detection failed with error " + args.Status);
                FailBeforeApply("detect", args.Status);
            }
        }

        /// <summary>
        /// Ends a failed detect or plan: the status is kept so that a failure before apply can still
        /// be reported, and becomes the exit code.
        /// </summary>
        private void FailBeforeApply(string phase, int status)
        {
            // Setting _applyStatus makes the detect or plan status the exit code. The final page
            // shows the status number as text.
            State = BA_STATE.BA_STATE_FAILED;
            InstallFailureContext.RecordFailure(phase, null, status);
            _preApplyFailureStatus = status;
            _applyStatus = status;
            SelectedViewModel = new FinalPageViewModel(this, status.ToString());
            // A run without a window has no final page to close, so it ends here.
            if (Display.Full != EvvaTra.Command.Display && Display.Passive != EvvaTra.Command.Display)
            {
                EvvaTra.BootstrapperDispatcher.InvokeShutdown();
            }
        }

        private void OnDetectUpdateBegin(object sender, DetectUpdateBeginEventArgs args)
        {
            EvvaTra.TrackDebug(System.Reflection.MethodBase.GetCurrentMethod().Name);
            // For a full-UI run that is not an uninstall and has not failed, the update check is
            // logged as skipped and its HResult is set to 0.
            if (BA_STATE.BA_STATE_FAILED != State && LaunchAction.Uninstall != EvvaTra.Command.Action && Display.Full == EvvaTra.Command.Display)
            {
                EvvaTra.TrackDebug(System.Reflection.MethodBase.GetCurrentMethod().Name + " don't check updates");
                args.HResult = 0;
            }
        }

        private void OnPlanBegin(object sender, PlanBeginEventArgs args)
        {
            EvvaTra.TrackDebug(System.Reflection.MethodBase.GetCurrentMethod().Name);
            // Clearing the planned set here lets each plan, including retries, plan every related
            // bundle once. Plans that start without OnPlan, such as silent runs or retries, still
            // get the progress page.
            _plannedRelatedBundles.Clear();
            if (!(SelectedViewModel is ProgressPageViewModel))
            {
                SelectedViewModel = new ProgressPageViewModel(this);
            }
            args.Cancel = CheckCanceled;
        }

        private void OnPlanPackageBegin(object sender, PlanPackageBeginEventArgs args)
        {
            // Skip all .NET Framework packages
            if (args.PackageId.StartsWith("NetFx4", StringComparison.OrdinalIgnoreCase))
            {
                args.State = RequestState.None;
            }

            var packageName = EvvaTra.BootstrapperEngine.GetVariableString("PlanPackageName");

            // Ghost install fix: force repair if MSI is registered but Lanmeza.exe is missing
            if (_needsRepair && args.PackageId == packageName && args.CurrentState == PackageState.Present)
            {
                // No forced repair when the user requested uninstall
                if (BootstrapperLaunchActionHandler.Action == LaunchAction.Uninstall)
                {
                    EvvaTra.TrackDebug($"Skipping ghost install repair for package {args.PackageId} — user requested uninstall");
                    return;
                }
                EvvaTra.TrackDebug($"Requesting Repair for package {args.PackageId} due to missing Lanmeza.exe (ghost install)");
                args.State = RequestState.Repair;
            }
        }

        private void OnPlanComplete(object sender, PlanCompleteEventArgs args)
        {
            EvvaTra.TrackDebug(System.Reflection.MethodBase.GetCurrentMethod().Name + " status = " + args.Status + " result = " + args.HResult);
            // A failed plan goes through FailBeforeApply, and the success branch below is the only
            // path to Apply.
            if (!Hresult.Succeeded(args.Status))
            {
                // Plan failures end as detect failures do. No apply follows.
                FailBeforeApply("plan", args.Status);
            }
            if (Hresult.Succeeded(args.Status))
            {
                State = BA_STATE.BA_STATE_PLANNED;
                // The working directory is moved to the temp folder before Apply, and any error
                // doing so is ignored. Apply is given the main window's handle.
                try { System.IO.Directory.SetCurrentDirectory(System.IO.Path.GetTempPath()); } catch { }
                EvvaTra.BootstrapperEngine.Apply(MainWindow.ViewWindowHandle);
            }
        }

        private void OnPlanRelatedBundle(object sender, PlanRelatedBundleEventArgs args)
        {
            EvvaTra.TrackDebug(System.Reflection.MethodBase.GetCurrentMethod().Name + " " + args.HResult + " bundleId = " + args.BundleId + " state = " + args.State + " display = " + EvvaTra.Command.Display + " action = " + EvvaTra.Command.Action);
            try
            {
                // The same per-user related bundle can be reported more than once.
                // Plan each of them only once.
                if (_perUserRelatedBundles.Contains(args.BundleId) && !_plannedRelatedBundles.Add(args.BundleId))
                {
                    EvvaTra.TrackDebug($"Skipping duplicate related bundle {args.BundleId} (already planned).");
                    args.State = RequestState.None;
                }
            }
            catch
            {
                // Never break planning because of related bundle handling
            }
        }

        private void OnCachePackageBegin(object sender, CachePackageBeginEventArgs args)
        {
            EvvaTra.TrackDebug(System.Reflection.MethodBase.GetCurrentMethod().Name);
            // The taskbar turns to error when the package begin carries a failing HResult.
            SetTaskbarButtonState(Hresult.Succeeded(args.HResult) ? Result.Ok : Result.Error);
            args.Cancel = CheckCanceled;
        }

        private void OnCacheAcquireComplete(object sender, CacheAcquireCompleteEventArgs args)
        {
            EvvaTra.TrackDebug(System.Reflection.MethodBase.GetCurrentMethod().Name + " packageContainerId = " + args.PackageOrContainerId + " status = " + args.Status);
            try
            {
                HandleCacheAcquireComplete(args);
            }
            finally
            {
                // Runs after the handler may have switched the action to Retry, so only a failure
                // that will not be retried is recorded. The finally block records it even if the
                // handler throws.
                if (!Hresult.Succeeded(args.Status) && args.Action != BOOTSTRAPPER_CACHEACQUIRECOMPLETE_ACTION.Retry)
                {
                    InstallFailureContext.RecordFailure("cache", args.PackageOrContainerId, args.Status);
                }
            }
        }

        private void HandleCacheAcquireComplete(CacheAcquireCompleteEventArgs args)
        {
            // Only failing downloads that are tracked and have fewer than 3 retries count. Each
            // one increases the count; listed network-type statuses offer a UI retry and leave the
            // engine's action as it is, while other statuses ask the engine to retry. For example,
            // a tracked package failing with another status goes 0 to 1 and retries, and after
            // three such retries the check fails.
            if (args.Status < 0 && _downloadRetries.TryGetValue(args.PackageOrContainerId, out var retryCount) && retryCount < 3)
            {
                _downloadRetries[args.PackageOrContainerId] = retryCount + 1;

                var isNetworkOrTimeoutError = (args.Status == unchecked((int)0x80070002) || // ERROR_FILE_NOT_FOUND
                                               args.Status == unchecked((int)0x80070005) || // E_ACCESSDENIED
                                               args.Status == unchecked((int)0x80070642) || // ERROR_INSTALL_USEREXIT
                                               args.Status == unchecked((int)0x80072EE2) || // ERROR_INTERNET_TIMEOUT
                                               args.Status == unchecked((int)0x80072EE7) || // ERROR_INTERNET_NAME_NOT_RESOLVED
                                               args.Status == unchecked((int)0x80072EFD) || // ERROR_INTERNET_CANNOT_CONNECT
                                               args.Status == unchecked((int)0x80072F7D)); // ERROR_INTERNET_SECURITY_CHANNEL_ERROR
                if (isNetworkOrTimeoutError)
                {
                    _errorMessage = Localization.GetString(LOCALIZATION_KEY.FAILED_DOWNLOAD_INSTALATION_FILES);
                    EvvaTra.TrackDebug("Failed to download installation files.");
                    LogDownloadDiagnostics();
                    _isRetryAvailable = true;
                    return;
                }
                args.Action = BOOTSTRAPPER_CACHEACQUIRECOMPLETE_ACTION.Retry;
            }
        }

        private void LogDownloadDiagnostics()
        {
            try
            {
                // Logs the download URL variable and the reachability of that URL and of two fixed
                // reference sites, to tell CDN trouble from general network trouble. Any failure
                // is only logged.
                var url = EvvaTra.BootstrapperEngine.GetVariableString("LanmezaSetupUrl");
                EvvaTra.TrackDebug("Download URL = " + url);
                EvvaTra.TrackDebug($"Cdn status = {NetworkInfo.GetUrlStatus(url)}");
                EvvaTra.TrackDebug($"messenger.example status = {NetworkInfo.GetUrlStatus("https://messenger.example")}");
                EvvaTra.TrackDebug($"google.com status = {NetworkInfo.GetUrlStatus("https://google.com")}");
            }
            catch (Exception ex)
            {
                EvvaTra.TrackDebug("LogDownloadDiagnostics failed: " + ex.Message);
            }
        }

        private void OnCacheVerifyComplete(object sender, CacheVerifyCompleteEventArgs args)
        {
            EvvaTra.TrackDebug(System.Reflection.MethodBase.GetCurrentMethod().Name);
            // A confirmed cancel shows as paused, ahead of the verify result.
            SetTaskbarButtonState(CheckCanceled ? Result.Cancel : Hresult.Succeeded(args.HResult) ? Result.Ok : Result.Error);
        }

        private void OnCacheComplete(object sender, CacheCompleteEventArgs args)
        {
            EvvaTra.TrackDebug(System.Reflection.MethodBase.GetCurrentMethod().Name);
            // Reaching cached ends the range in which OnClose asks for confirmation.
            State = BA_STATE.BA_STATE_CACHED;
        }

        private static void LogMsiExecPresence()
        {
            try
            {
                var systemFolder = Environment.GetFolderPath(Environment.SpecialFolder.Windows);
                // A 32-bit process on 64-bit Windows reaches the real System32 through Sysnative,
                // avoiding WOW64 redirection. On 64-bit Windows the SysWOW64 copy is also
                // reported.
                var isSysWowScenario = Environment.Is64BitOperatingSystem && !Environment.Is64BitProcess;
                var primaryDir = isSysWowScenario ? "Sysnative" : "System32";
                var primaryPath = Path.Combine(systemFolder, primaryDir, "msiexec.exe");
                var info = $"msiexec presence: {primaryPath} exists = {File.Exists(primaryPath)}";
                if (Environment.Is64BitOperatingSystem)
                {
                    var sysWowPath = Path.Combine(systemFolder, "SysWOW64", "msiexec.exe");
                    info += $", {sysWowPath} exists = {File.Exists(sysWowPath)}";
                }
                EvvaTra.TrackDebug(info);
            }
            catch (Exception ex)
            {
                EvvaTra.TrackDebug("msiexec presence check failed: " + ex.Message);
            }
        }

        private void OnError(object sender, WixToolset.BootstrapperApplicationApi.ErrorEventArgs args)
        {
            // Record the error for the failure report
            InstallFailureContext.RecordError(args.ErrorCode, args.ErrorType.ToString(), args.PackageId, args.ErrorMessage);

            if (args.ErrorCode == 1719) // Windows Installer service could not be accessed
            {
                LogMsiExecPresence();
            }

            // Without the full UI every remaining error is answered with Error. Embedded runs also
            // forward the error to their parent.
            if (EvvaTra.Command.Display != Display.Full)
            {
                args.Result = Result.Error;
                if (EvvaTra.Command.Display == Display.Embedded)
                {
                    EvvaTra.BootstrapperEngine.SendEmbeddedError(args.ErrorCode, args.ErrorMessage, args.UIHint);
                }
                return;
            }
            // Proxy or server authentication failures are retried without showing a dialog.
            if (ErrorType.HttpServerAuth == args.ErrorType || ErrorType.HttpProxyAuth == args.ErrorType)
            {
                EvvaTra.TrackDebug(System.Reflection.MethodBase.GetCurrentMethod().Name + " Authentication failure.");
                args.Result = Result.Retry;
                return;
            }

            Result result = Result.Error;

            // The code treats these as a corrupted cached package: the cached MSI files are
            // deleted, a retry is offered and the message marks the attempt failed. When the next
            // detect completes, OnDetectComplete plans again at once.
            if (args.ErrorCode == 1331 || args.ErrorCode == 1335)
            {
                EvvaTra.TrackDebug($"{System.Reflection.MethodBase.GetCurrentMethod().Name} corrupted cached package ({args.ErrorCode}): {args.ErrorMessage}");
                DeleteCachedPackage(args.PackageId);
                _isRetryAvailable = true;
                _errorMessage = args.ErrorMessage;
                args.Result = Result.Error;
                return;
            }

            var cleanUpErrorCodes = new HashSet<int>
            {
                1714
            };

            bool isCleanUpSuccessful = false;
            // Cleanup for the one code in this set runs only while
            // LanmezaOldVersionCleaner.Uninstalled is false, and it keeps the folders the
            // installer is using. Success sets _forceRetry and answers Retry without a dialog.
            if (cleanUpErrorCodes.Contains(args.ErrorCode) && !LanmezaOldVersionCleaner.Uninstalled)
            {
                isCleanUpSuccessful = LanmezaOldVersionCleaner.DeleteLanmeza(GetRunningCacheFolders(args.PackageId));
                if (isCleanUpSuccessful)
                {
                    EvvaTra.TrackDebug(System.Reflection.MethodBase.GetCurrentMethod().Name + " Succesfully cleanUp old version");
                    _forceRetry = true;
                    result = Result.Retry;
                }
                else
                {
                    EvvaTra.TrackDebug(System.Reflection.MethodBase.GetCurrentMethod().Name + " Cleanup old version failed");
                }
            }
            if (!isCleanUpSuccessful)
            {
                BalRetry.BalRetryErrorOccurred(args.PackageId, args.ErrorCode);
                // An empty engine message falls back to localized generic text for the UI and to a
                // fixed English text for the log.
                _errorMessage = args.ErrorMessage.Length == 0 ? Localization.GetString(LOCALIZATION_KEY.ONE_OR_MORE_ISSUES) : args.ErrorMessage;
                string errorMsg = args.ErrorMessage.Length == 0 ? "One or more issues caused the setup to fail." : args.ErrorMessage;
                EvvaTra.TrackDebug($"{System.Reflection.MethodBase.GetCurrentMethod().Name} {args.ErrorCode}: {errorMsg}");
                // The button the user picks becomes the engine's answer; UIHint decides which
                // buttons are offered.
                result = ViewModels.ModalViewModel.ShowModalSync(Localization.GetString(LOCALIZATION_KEY.FAILED_CAPTION), _errorMessage, args.UIHint, this);
            }
            // Retry, TryAgain and Ignore clear the message. IsApplyFailed then judges the attempt by
            // the apply status alone.
            if ((result == Result.Retry) || (result == Result.TryAgain) || (result == Result.Ignore))
            {
                if (result == Result.Ignore)
                {
                    EvvaTra.TrackDebug($"{System.Reflection.MethodBase.GetCurrentMethod().Name} user ignored error {args.ErrorCode}.");
                }
                _errorMessage = string.Empty;
            }
            args.Result = result;
        }

        private void OnExecuteMsiMessage(object sender, ExecuteMsiMessageEventArgs args)
        {
            // Errors and fatal exits are recorded for the report before the display mode is
            // checked.
            if (args.MessageType == InstallMessage.Error || args.MessageType == InstallMessage.FatalExit)
            {
                InstallFailureContext.RecordMsiError(args.Message);
            }
            if (EvvaTra.Command.Display != Display.Full)
            {
                args.Result = CheckCanceled ? Result.Cancel : Result.Ok;
                return;
            }
            // Only warnings and user messages in the full UI open a dialog. Every other message
            // gets Ok, or Cancel after a confirmed cancel.
            if (args.MessageType == InstallMessage.Warning || args.MessageType == InstallMessage.User)
            {
                var result = ViewModels.ModalViewModel.ShowModalSync(args.MessageType == InstallMessage.Warning ? Localization.GetString(LOCALIZATION_KEY.WARN_CAPTION) : Localization.GetString(LOCALIZATION_KEY.INFO_CAPTION), args.Message, args.UIHint, this);
                args.Result = result;
                return;
            }
            args.Result = CheckCanceled ? Result.Cancel : Result.Ok;
        }

        private void OnExecutePackageBegin(object sender, ExecutePackageBeginEventArgs args)
        {
            EvvaTra.TrackDebug(System.Reflection.MethodBase.GetCurrentMethod().Name + " packageID = " + args.PackageId);
            // BalRetry tracks only forward execution.
            if (args.ShouldExecute)
            {
                BalRetry.BalRetryStartPackage(BALRETRY_TYPE.EXECUTE, args.PackageId, "");
            }
            // Set for every package, so a rollback package turns rollback on and the next forward
            // package turns it off.
            _isRollBack = !args.ShouldExecute;
            if (_isRollBack)
            {
                InstallFailureContext.RecordRollback();
            }
            args.Cancel = CheckCanceled;
        }

        private void OnExecutePackageComplete(object sender, ExecutePackageCompleteEventArgs args)
        {
            EvvaTra.TrackDebug(System.Reflection.MethodBase.GetCurrentMethod().Name + " packageID = " + args.PackageId + " status = " + args.Status);
            _restartResult = args.Restart;
            bool shouldRetry = false;
            // No retry when a restart was started, during rollback or after a cancel. A busy
            // installer waits in WaitForOtherMsiInstall. Other statuses are retried only when
            // BalRetry answers Retry and the status is an installer service failure.
            if (args.Restart != ApplyRestart.RestartInitiated && !_isRollBack && !CheckCanceled)
            {
                // Winodws installer is busy with another install operation - wait and then retry the package
                if (args.Status == Hresult.ERROR_INSTALL_ALREADY_RUNNING)
                {
                    shouldRetry = WaitForOtherMsiInstall(args.PackageId);
                }
                else
                {
                    shouldRetry = BalRetry.BalRetryEndPackage(BALRETRY_TYPE.EXECUTE, args.PackageId, "", args.Status) == Result.Retry && args.Status == Hresult.ERROR_INSTALL_SERVICE_FAILURE;
                    if (shouldRetry)
                    {
                        EvvaTra.TrackDebug($"Windows Installer service failure, retrying package {args.PackageId}.");
                    }
                }
            }
            if (shouldRetry)
            {
                args.Action = BOOTSTRAPPER_EXECUTEPACKAGECOMPLETE_ACTION.Retry;
            }
            else if (!Hresult.Succeeded(args.Status))
            {
                InstallFailureContext.RecordFailure(_isRollBack ? "rollback" : "execute", args.PackageId, args.Status);
            }
        }

        /// <summary>
        /// Waits until the competing Windows Installer transaction finishes.
        /// </summary>
        /// <returns>True if the package should be retried.</returns>
        bool WaitForOtherMsiInstall(string packageId)
        {
            try
            {
                // Busy info is recorded once with the current retry count and again after the
                // increment.
                var busyInfo = LogMsiBusy();
                InstallFailureContext.RecordMsiBusy(busyInfo.BusyBy, _msiBusyRetries);
                // With the counter at 0 to 3 it rises to 1 to 4 and the package is retried; a
                // fifth busy result finds 4 and gives up. The wait blocks the engine callback
                // thread.
                if (_msiBusyRetries >= MaxMsiBusyRetries)
                {
                    EvvaTra.TrackDebug($"Another installation is still running after {_msiBusyRetries} retries, giving up.");
                    return false;
                }
                _msiBusyRetries++;
                InstallFailureContext.RecordMsiBusy(busyInfo.BusyBy, _msiBusyRetries);
                EvvaTra.TrackDebug($"Another installation is in progress ({busyInfo.BusyBy}), waiting before retry {_msiBusyRetries}/{MaxMsiBusyRetries} of {packageId}.");

                // The wait can end early on cancel. After the pause the package is retried even if
                // the installer is still busy, unless a cancel arrived.
                var isFree = MsiBusyInspector.WaitUntilFree(MsiBusyWaitPerRetry, () => CheckCanceled);
                if (CheckCanceled)
                {
                    return false;
                }
                // Small gap so the previous transaction can release everything
                System.Threading.Thread.Sleep(MsiBusyRetryDelay);
                EvvaTra.TrackDebug(isFree ? "Windows Installer is free, retrying." : "Windows Installer is still busy, retrying anyway.");
                return !CheckCanceled;
            }
            catch (Exception ex)
            {
                EvvaTra.TrackDebug("Waiting for another installation failed: " + ex.Message);
                return false;
            }
        }

        static MsiBusyInspector.Snapshot LogMsiBusy()
        {
            // Describe is called each time, so the log and the report show who holds the installer
            // now.
            var info = MsiBusyInspector.Describe();
            EvvaTra.TrackDebug("Windows Installer busy by: " + info.BusyBy);
            foreach (var detail in info.Details)
            {
                EvvaTra.TrackDebug("  " + detail);
            }
            return info;
        }

        private void OnExecuteComplete(object sender, ExecuteCompleteEventArgs args)
        {
            EvvaTra.TrackDebug(System.Reflection.MethodBase.GetCurrentMethod().Name + " status = " + args.Status);
            // Moving to executed also stops Invoke from logging dispatcher failures.
            State = BA_STATE.BA_STATE_EXECUTED;
        }

        private void OnCacheAcquireResolving(object sender, CacheAcquireResolvingEventArgs args)
        {
            EvvaTra.TrackDebug(System.Reflection.MethodBase.GetCurrentMethod().Name);
            // Only download operations are tracked, so HandleCacheAcquireComplete retries only
            // downloads.
            if (args.Action == CacheResolveOperation.Download && !_downloadRetries.ContainsKey(args.PackageOrContainerId))
            {
                _downloadRetries.Add(args.PackageOrContainerId, 0);
            }
            args.Cancel = CheckCanceled;
        }

        private void OnCacheAcquireProgress(object sender, CacheAcquireProgressEventArgs args)
        {
            args.Cancel = CheckCanceled;
        }

        private void OnApplyBegin(object sender, ApplyBeginEventArgs args)
        {
            EvvaTra.TrackDebug(System.Reflection.MethodBase.GetCurrentMethod().Name);
            // Retry counts start again at each apply; overall progress is reset to zero.
            _downloadRetries.Clear();
            State = BA_STATE.BA_STATE_APPLYING;
            ProgressHandler.Instance.Progress = 0;
            args.Cancel = CheckCanceled;
        }

        private void OnApplyComplete(object sender, ApplyCompleteEventArgs args)
        {
            EvvaTra.TrackDebug($"{System.Reflection.MethodBase.GetCurrentMethod().Name} action = {EvvaTra.Command.Action}");
            // The status is stored before IsApplyFailed runs, because IsApplyFailed reads it
            // together with any message left by OnError.
            _applyStatus = args.Status;
            _applyHResult = args.HResult;
            var failed = IsApplyFailed();
            if (args.Restart != ApplyRestart.None)
            {
                InstallFailureContext.RecordRestart(args.Restart.ToString());
            }
            IsUninstalled = !failed && BootstrapperLaunchActionHandler.Action == LaunchAction.Uninstall;
            if (failed)
            {
                // When no dialog message exists, a system message is taken for a few known
                // statuses. A busy installer also gets its holder recorded if
                // WaitForOtherMsiInstall did not record one.
                if (string.IsNullOrEmpty(_errorMessage))
                {
                    switch (args.Status)
                    {
                        case Hresult.ERROR_INSTALL_ALREADY_RUNNING:
                            if (InstallFailureContext.Snapshot().MsiBusyBy == null)
                            {
                                InstallFailureContext.RecordMsiBusy(LogMsiBusy().BusyBy, _msiBusyRetries);
                            }
                            _errorMessage = new Win32Exception(args.Status).Message;
                            break;
                        case Hresult.ERROR_NOT_ENOUGH_SPACE:
                        case Hresult.ERROR_INSTALL_SERVICE_FAILURE:
                        case Hresult.ERROR_INSTALL_FORBIDEN_BY_SYSTEM_POLICY:
                            _errorMessage = new Win32Exception(args.Status).Message;
                            break;
                    }
                }
                else
                {
                    EvvaTra.TrackDebug("User error message: " + _errorMessage);
                }
                EvvaTra.TrackDebug(Hresult.GetErrorMessage(args.Status));
            }

            if (BootstrapperLaunchActionHandler.Action > LaunchAction.Uninstall)
            {
                var result = failed ? "Fail" : "Success";
                // A cancel without any message is reported to Mixpanel as "Cancelled by user".
                var error = CheckCanceled && string.IsNullOrEmpty(_errorMessage) ? "Cancelled by user" : _errorMessage;
                Mixpanel.TrackInstallationEnds(result, error);
            }

            // Without the full UI the run ends here: a passive run closes its window on the
            // dispatcher and any other mode shuts the dispatcher down. The action is then not
            // reset.
            if (Display.Full != EvvaTra.Command.Display)
            {
                if (Display.Passive == EvvaTra.Command.Display)
                {
                    EvvaTra.TrackDebug("Automatically closing the window for non-interactive install");
                    EvvaTra.BootstrapperDispatcher.BeginInvoke((Action)EvvaTra.EvvaTraView.Close);
                }
                else
                {
                    EvvaTra.BootstrapperDispatcher.InvokeShutdown();
                }
                return;
            }

            // A successful update-replace run closes its window without a final page.
            if (Hresult.Succeeded(args.Status) && LaunchAction.UpdateReplace == BootstrapperLaunchActionHandler.Action)
            {
                EvvaTra.TrackDebug("Automatically closing the window since update successful.");
                EvvaTra.BootstrapperDispatcher.BeginInvoke((Action)EvvaTra.EvvaTraView.Close);
                return;
            }

            State = BA_STATE.BA_STATE_APPLIED;
            if (args.Restart > _restartResult)
            {
                _restartResult = args.Restart;
            }
            if (failed)
            {
                // A failed apply after a successful cleanup starts a new detect automatically,
                // keeping the cancel flags. Other failures show the final page with the message.
                if (_forceRetry)
                {
                    OnRetry(false);
                }
                else
                {
                    if (LanmezaOldVersionCleaner.Uninstalled)
                    {
                        EvvaTra.TrackDebug("CleanUp old version failed");
                    }
                    SelectedViewModel = new FinalPageViewModel(this, _errorMessage);
                }
            }
            else
            {
                if (BootstrapperLaunchActionHandler.IsInstallEnabled())
                {
                    // After a successful install the app is launched and the window closed once a
                    // 3-second single-shot timer fires on a thread-pool thread. Other runs do both
                    // at once.
                    ProgressHandler.Instance.IsInstallationFinished = true;

                    Timer timer = new Timer() { Interval = 3_000, AutoReset = false };
                    timer.Elapsed += delegate (object source, ElapsedEventArgs e)
                    {
                        ExecuteLanmeza();
                        Cancel();
                    };
                    timer.Start();
                }
                else
                {
                    // Uninstall-type runs skip the delay. ExecuteLanmeza does not start the app
                    // for uninstall.
                    ExecuteLanmeza();
                    Cancel();
                }
            }
            // The action is reset so that the next detect derives it again from the command and
            // detection.
            BootstrapperLaunchActionHandler.Action = LaunchAction.Unknown;
        }

        private void OnExecuteFilesInUse(object sender, ExecuteFilesInUseEventArgs args)
        {
            EvvaTra.TrackDebug(System.Reflection.MethodBase.GetCurrentMethod().Name);
            // Without the full UI, files in use are answered with Error and no dialog is shown.
            if (EvvaTra.Command.Display != Display.Full)
            {
                args.Result = Result.Error;
                return;
            }
            List<Item> items = new List<Item>();
            var waitProcesses = FilesInUseFormater.FormatFileInUseList(args.Files);
            foreach (var wp in waitProcesses)
            {
                var item = new Item(wp.Value);
                foreach (var p in Process.GetProcesses())
                {
                    // Entries keyed -1 are matched to running processes by name, the others by
                    // process id. The first match gets its window icon, and an icon failure is
                    // logged and ends the search.
                    if (wp.Key == -1 && wp.Value != p.ProcessName)
                    {
                        continue;
                    }
                    if (wp.Key == -1 || p.Id == wp.Key)
                    {
                        try
                        {
                            var smallIcon = WindowIconsProvider.GetSmallWindowIcon(p.MainWindowHandle);
                            item.Icon = WindowIconsProvider.Convert(smallIcon);
                            break;
                        }
                        catch (Exception)
                        {
                            EvvaTra.TrackDebug($"{wp.Value} in use");
                            break;
                        }
                    }
                }
                items.Add(item);
            }
            
            var result = ViewModels.ModalViewModel.ShowFilesInUseSync(items, this);
            if (result == Result.Abort)
            {
                EvvaTra.BootstrapperEngine.Log(LogLevel.Standard, "User elected to abort due to applications that held files in use");
            }
            else if (result == Result.Ignore)
            {
                EvvaTra.BootstrapperEngine.Log(LogLevel.Standard, "User elected to ignore applications that held files in use. Reboot may be required.");
            }
            else if (result == Result.Ok)
            {
                EvvaTra.BootstrapperEngine.Log(LogLevel.Standard, "User elected to shut down applications that held files in use");
            }
            // After a confirmed cancel the engine gets Cancel, whatever the user picked in the
            // dialog.
            args.Result = CheckCanceled ? Result.Cancel : result;
        }
    }
}
