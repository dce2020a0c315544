using System;
using System.Windows.Input;
using BA.ViewModels;
using WixToolset.BootstrapperApplicationApi;

namespace BA.Commands
{
    /// <summary>
    /// A command that can always execute; each button hands its click to one view model method.
    /// </summary>
    public class ActionCommand : ICommand
    {
        private readonly Action _execute;

        public ActionCommand(Action execute)
        {
            _execute = execute;
        }

        public event EventHandler CanExecuteChanged { add { } remove { } }

        public bool CanExecute(object parameter) => true;

        public void Execute(object parameter) => _execute();
    }

    public class StartProcessCommand : ActionCommand
    {
        public StartProcessCommand(WelcomePageViewModel viewModel) : base(viewModel.Execute) { }
    }

    public class FinalizeCommand : ActionCommand
    {
        public FinalizeCommand(FinalPageViewModel viewModel) : base(viewModel.OnFinalize) { }
    }

    public class FinalPageRetryCommand : ActionCommand
    {
        public FinalPageRetryCommand(FinalPageViewModel viewModel) : base(viewModel.OnRetry) { }
    }

    /// <summary>
    /// Answers the modal with the result that the button was built with.
    /// </summary>
    public class LeftButtonClickedCommand : ActionCommand
    {
        public LeftButtonClickedCommand(ModalViewModel viewModel, Result result) : base(() => viewModel.OnButtonClicked(result)) { }
    }

    public class RightButtonClickedCommand : ActionCommand
    {
        public RightButtonClickedCommand(ModalViewModel viewModel, Result result) : base(() => viewModel.OnButtonClicked(result)) { }
    }
}
