/*
 * Maps bootstrapper cache and execute progress events onto one shared percentage: cache
 * acquisition fills 0 to 30 and execution fills 30 to 100. The ProgressHandler value only rises
 * until planning resets it. Each progress handler also forwards progress when the display mode is
 * embedded, and passes the main model's cancel flag back to the engine.
 */
using BA.Tools;
using System;
using System.Windows.Shell;
using WixToolset.BootstrapperApplicationApi;

namespace BA.ViewModels
{
    public class ProgressPageViewModel : BaseViewModel
    {
        /// <summary>
        /// Share of the progress bar given to the cache phase; execution gets the remaining 70.
        /// </summary>
        private const int WIXCACHE_PERCENTAGE = 30;
        private MainWindowModel _mainViewModel;

        public ProgressPageViewModel(MainWindowModel mainWindowModel)
        {
            _mainViewModel = mainWindowModel;
            _mainViewModel.TaskbarProgressState = TaskbarItemProgressState.Normal;

            mainWindowModel.Bootstrapper.PlanBegin += OnPlanBegin;
            mainWindowModel.Bootstrapper.PlanComplete += OnPlanComplete;
            mainWindowModel.Bootstrapper.CacheAcquireProgress += OnCacheAcquireProgress;
            mainWindowModel.Bootstrapper.ExecuteProgress += OnExecuteProgress;
        }

        private void OnExecuteProgress(object sender, ExecuteProgressEventArgs args)
        {
            // Overall execute progress, across all packages, fills the remaining 70%. For example
            // 50% executed gives 30 + 0.5 * 70 = 65.
            var value = WIXCACHE_PERCENTAGE + (double)args.OverallPercentage / 100 * 70;
            value = Math.Min(value, 100);
            // Taking the maximum keeps the bar from moving backwards when a smaller value arrives.
            ProgressHandler.Instance.Progress = Math.Max((int)value, ProgressHandler.Instance.Progress);

            if (EvvaTra.Command.Display == Display.Embedded)
            {
                EvvaTra.BootstrapperEngine.SendEmbeddedProgress(args.ProgressPercentage, ProgressHandler.Instance.Progress);
            }

            args.Cancel = _mainViewModel.CheckCanceled;
        }

        private void OnCacheAcquireProgress(object sender, CacheAcquireProgressEventArgs args)
        {
            // Skips the update, because dividing by a zero total would give an infinite or NaN
            // double.
            if (args.Total == 0)
            {
                EvvaTra.TrackDebug($"Total is zero!");
                return;
            }
            // For example, 50 of 200 gives 0.25 * 30 = 7.5, stored as 7 after the int cast.
            var value = ((double)args.Progress / args.Total) * WIXCACHE_PERCENTAGE;
            value = Math.Min(value, WIXCACHE_PERCENTAGE);
            ProgressHandler.Instance.Progress = Math.Max((int)value, ProgressHandler.Instance.Progress);

            if (EvvaTra.Command.Display == Display.Embedded)
            {
                EvvaTra.BootstrapperEngine.SendEmbeddedProgress(args.OverallPercentage, ProgressHandler.Instance.Progress);
            }

            args.Cancel = _mainViewModel.CheckCanceled;
        }

        private void OnPlanBegin(object sender, PlanBeginEventArgs args)
        {
            // Resets the floor used by the Max calls, so the next phase can start again from zero.
            ProgressHandler.Instance.Progress = 0;
        }

        private void OnPlanComplete(object sender, PlanCompleteEventArgs args)
        {
            ProgressHandler.Instance.Progress = 0;
        }

    }
}
