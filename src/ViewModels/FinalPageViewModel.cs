/*
 * View model for the installer's final screen. It shows a message, falling back to a localized
 * notice about issues when none is given, and offers Close plus a Retry action that exists only
 * when the shared MainWindowModel allows it. Close and Retry hand control back to MainWindowModel
 * to exit or retry.
 */
using System.Windows;
using BA.Commands;
using BA.Tools;
using static BA.Tools.Enums;
using Localization = BA.Tools.Localization;

namespace BA.ViewModels
{
    public class FinalPageViewModel : BaseViewModel
    {
        private MainWindowModel _mainWindowModel;
        private string _message;
        private Visibility _retryVisibility;

        public FinalPageViewModel(MainWindowModel model, string message)
        {
            _mainWindowModel = model;

            // Resets the shared taskbar progress state to None as soon as this page is built.
            _mainWindowModel.TaskbarProgressState = System.Windows.Shell.TaskbarItemProgressState.None;

            RetryVisibility = model.IsRetryAvailable ? Visibility.Visible : Visibility.Collapsed;

            FinalizeCommand = new FinalizeCommand(this);
            // When retry is unavailable, RetryCommand stays null, matching the collapsed Retry
            // button.
            if (model.IsRetryAvailable)
            {
                RetryCommand = new FinalPageRetryCommand(this);
            }

            // A null or empty message uses the localized generic issues text instead.
            Message = !string.IsNullOrEmpty(message) ? message : Localization.GetString(LOCALIZATION_KEY.ONE_OR_MORE_ISSUES);
        }

        public System.Windows.Input.ICommand FinalizeCommand { get; set; }
        public System.Windows.Input.ICommand RetryCommand { get; set; }

        public string Message
        {
            get { return _message; }
            set { _message = value; OnPropertyChanged("Message"); }
        }

        public Visibility RetryVisibility
        {
            get { return _retryVisibility; }
            set { _retryVisibility = value; OnPropertyChanged("RetryVisibility"); }
        }
        #region Localize strings
        public string LanmezaForDesktop { get; set; } = Localization.GetString(LOCALIZATION_KEY.LANMEZA_FOR_DESKTOP);
        public string CloseButtonText { get; set; } = Localization.GetString(LOCALIZATION_KEY.CLOSE);
        public string RetryButtonText { get; set; } = Localization.GetString(LOCALIZATION_KEY.RETRY);
        #endregion

        #region Event Handlers
        public void OnFinalize()
        {
            // The Close click is tracked only when install is enabled, but exit always proceeds.
            if(BootstrapperLaunchActionHandler.IsInstallEnabled())
                Mixpanel.TrackActOnInstallerScreen("Close");

            _mainWindowModel.ExitExecuteAsync();
        }

        public void OnRetry()
        {
            // Unlike Close, Retry is tracked unconditionally.
            Mixpanel.TrackActOnInstallerScreen("Retry");
            _mainWindowModel.OnRetry(true);
        }
        #endregion
    }
}
