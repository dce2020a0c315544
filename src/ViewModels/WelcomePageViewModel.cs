/*
 * Supplies the welcome page's texts and start command. Install or update wording is chosen from
 * the launch action when the page is constructed, so the action must be set before then.
 */
using System.Windows;
using System.Windows.Input;
using BA.Commands;
using BA.Tools;
using static BA.Tools.Enums;
using Localization = BA.Tools.Localization;

namespace BA.ViewModels
{
    public class WelcomePageViewModel : BaseViewModel
    {
        private readonly MainWindowModel _mainViewModel;

        public ICommand StartProcessCommand { get; set; }
        public string ProcessName { get; set; }
        public string Agreement { get; set; } = Localization.GetString(LOCALIZATION_KEY.AGREEMENT);
        public string FreeAndSecureMessage { get; set; } = Localization.GetString(LOCALIZATION_KEY.FREE_AND_SECURE);
        public string LanmezaForDesktop { get; set; } = Localization.GetString(LOCALIZATION_KEY.LANMEZA_FOR_DESKTOP);
        public string CannotInterrupt { get; set; } = Localization.GetString(LOCALIZATION_KEY.CANNOT_INTERRUPT);
        public string Message { get; set; }
        public Visibility IsPoliciesVisible { get; set; }

        public WelcomePageViewModel(MainWindowModel model)
        {
            _mainViewModel = model;
            StartProcessCommand = new StartProcessCommand(this);

            // Any launch action other than Install gets the update texts.
            var processNameKey = BootstrapperLaunchActionHandler.IsInstallEnabled() ? LOCALIZATION_KEY.BTN_INSTALL : LOCALIZATION_KEY.BTN_UPDATE;
            ProcessName = Localization.GetString(processNameKey);

            // Hidden rather than Collapsed, so the policy area keeps its layout space during
            // updates.
            IsPoliciesVisible = BootstrapperLaunchActionHandler.IsInstallEnabled() ? Visibility.Visible : Visibility.Hidden;

            var messageKey = BootstrapperLaunchActionHandler.IsInstallEnabled() ? LOCALIZATION_KEY.DOWNLOAD_PROCESS_MESSAGE : LOCALIZATION_KEY.UPDATE_PROCESS_MESSAGE;
            Message = Localization.GetString(messageKey);
        }

        public void Execute()
        {
            // Only forwards to the main model's OnPlan; this page keeps no progress state of its
            // own.
            _mainViewModel.OnPlan();
        }
    }
}
