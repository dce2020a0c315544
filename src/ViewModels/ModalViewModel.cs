/*
 * Drives the installer's in-window modal dialog. Each Show method builds a fresh view model with
 * up to three labelled buttons, each bound to a command carrying a fixed Result, and places it in
 * the parent's ModalViewModel slot for display. It then waits for the first button press, which
 * OnButtonClicked reports by completing a one-shot TaskCompletionSource that both the async and
 * the synchronous waits observe. While a dialog is up, TaskBarPause holds the taskbar progress
 * paused, and the slot is cleared once a result arrives.
 */
using System;
using System.Collections.Generic;
using BA.Commands;
using BA.Tools;
using static BA.Tools.Enums;
using System.Windows;
using System.Threading.Tasks;
using System.Windows.Shell;
using System.Windows.Threading;
using WixToolset.BootstrapperApplicationApi;
using LOCALIZATION_KEY = BA.Tools.Enums.LOCALIZATION_KEY;
using Localization = BA.Tools.Localization;

namespace BA.ViewModels
{
    public class ModalViewModel : BaseViewModel
    {
        /// <summary>
        /// Holds the list shown by the files-in-use dialog; the other dialogs leave it empty.
        /// </summary>
        private readonly ItemHandler _itemHandler;
        public List<Item> Items => _itemHandler.Items;
        public string Title { get; set; }
        public string Instructions { get; set; }
        /// <summary>
        /// Both layout properties follow the current localization direction, mirroring text flow
        /// and alignment for right-to-left languages.
        /// </summary>
        public string FlowDirection => Localization.IsRtl() ? "RightToLeft" : "LeftToRight";
        public string HorizontalAligment => Localization.IsRtl() ? "Right" : "Left";
        public System.Windows.Input.ICommand LeftButtonClickedCommand { get; set; }
        public System.Windows.Input.ICommand MiddleButtonClickedCommand { get; set; }
        public System.Windows.Input.ICommand RightButtonClickedCommand { get; set; }
        public string LeftButtonText { get; set; }
        public string MiddleButtonText { get; set; }
        public string RightButtonText { get; set; }
        /// <summary>
        /// The left and middle buttons stay hidden unless a Show method gives them a command and
        /// text.
        /// </summary>
        public Visibility LeftButtonVisibility { get; set; } = Visibility.Hidden;
        public Visibility MiddleButtonVisibility { get; set; } = Visibility.Hidden;


        /// <summary>
        /// One-shot completion source: only the first TrySetResult takes effect, so any later click
        /// on the same dialog is ignored.
        /// </summary>
        private readonly TaskCompletionSource<Result> _promise = new TaskCompletionSource<Result>();

        /// <summary>
        /// Protected, so instances are created only by this class's static Show methods or by
        /// derived classes.
        /// </summary>
        protected ModalViewModel()
        {
            _itemHandler = new ItemHandler();
        }

        /// <summary>
        /// Function will display a message box with Yes/No buttons without blocking the caller
        /// </summary>
        /// <param name="caption">Window caption</param>
        /// <param name="text">Message text</param>
        /// <param name="parent">Our UI Window as a parent for the message box</param>
        /// <returns>message box results</returns>
        public static async Task<Result> ShowModalAsync(string caption, string text,MainWindowModel parent)
        {
            // Each call builds its own view model, so the promise of an earlier dialog can never
            // complete a new one.
            var handler = new ModalViewModel();
            handler.MiddleButtonClickedCommand = new RightButtonClickedCommand(handler, Result.No);
            handler.MiddleButtonText = Localization.GetString(LOCALIZATION_KEY.NO);
            handler.MiddleButtonVisibility = Visibility.Visible;
            handler.RightButtonClickedCommand = new RightButtonClickedCommand(handler, Result.Yes);
            handler.RightButtonText = Localization.GetString(LOCALIZATION_KEY.YES);
            handler.Title = caption;
            handler.Instructions = text;

            var result = Result.No;

            using (new TaskBarPause(parent))
            {
                parent.ModalViewModel = handler;

                // Yields to the caller until a button completes the promise. The using block
                // restores the taskbar state on the way out, even if the await throws.
                result = await handler.GetResultAsync();

                parent.ModalViewModel = null;
            }
            return result;
        }

        /// <summary>
        /// Blocking variant for the files-in-use prompt. Abort sits on the left, and Stop on the
        /// right reports Result.Ok. Ignore is offered only when the product is already installed,
        /// matching the extra instruction line added below.
        /// </summary>
        public static Result ShowFilesInUseSync(List<Item> filesInUse, MainWindowModel parent)
        {
            var handler = new ModalViewModel();
            handler._itemHandler.Add(filesInUse);
            handler.LeftButtonClickedCommand = new LeftButtonClickedCommand(handler, Result.Abort);
            handler.LeftButtonText = Localization.GetString(LOCALIZATION_KEY.ABORT);
            handler.LeftButtonVisibility = Visibility.Visible;
            if (parent.IsInstalled)
            {
                handler.MiddleButtonClickedCommand = new RightButtonClickedCommand(handler, Result.Ignore);
                handler.MiddleButtonText = Localization.GetString(LOCALIZATION_KEY.IGNORE);
                handler.MiddleButtonVisibility = Visibility.Visible;
            }
            handler.RightButtonClickedCommand = new RightButtonClickedCommand(handler, Result.Ok);
            handler.RightButtonText = Localization.GetString(LOCALIZATION_KEY.STOP);
            handler.Title = Localization.GetString(LOCALIZATION_KEY.FILES_IN_USE);
            // Ignore instruction is visible only on the update flow
            var ignoreInstruction = parent.IsInstalled ? Localization.GetString(LOCALIZATION_KEY.IGNORE_INSTRUCTION) + "\n" : "";
            handler.Instructions = Localization.GetString(LOCALIZATION_KEY.FILES_IN_USE_INSTRUCTION) + "\n" +
                                   Localization.GetString(LOCALIZATION_KEY.STOP_INSTRUCTION) + "\n" +
                                   ignoreInstruction +
                                   Localization.GetString(LOCALIZATION_KEY.ABORT_INSTRUCTION);

            var result = Result.Abort;

            using (new TaskBarPause(parent))
            {
                parent.ModalViewModel = handler;

                // Blocks this call until a button is pressed; GetResultSync keeps the UI thread
                // pumping meanwhile.
                result = handler.GetResultSync();

                parent.ModalViewModel = null;
            }
            return result;

        }

        /// <summary>
        /// Function will display a message box with the buttons given by the message box flags and wait for the result
        /// </summary>
        /// <param name="caption">Window caption</param>
        /// <param name="text">Message text</param>
        /// <param name="buttonFlags"></param>
        /// <param name="parent"></param>
        /// <returns>message box results</returns>
        public static Result ShowModalSync(string caption, string text, int buttonFlags, MainWindowModel parent)
        {
            string leftButtonText = null;
            string middleButtonText = null;
            string rightButtonText = null;
            Result leftResult = Result.None;
            Result middleResult = Result.None;
            Result rightResult = Result.None;

            // Only the low three bits pick the button layout, so all other flag bits are ignored.
            // For example, 36 & 7 = 4 selects the Yes/No layout. A value of 7 reaches the default
            // case and returns Error without showing any dialog.
            var buttonLayoutMask = (buttonFlags & 7);

            switch (buttonLayoutMask)
            {
                case 0: // MB_OK
                    rightButtonText = Localization.GetString(LOCALIZATION_KEY.OK);
                    rightResult = Result.Ok;
                    break;
                case 1: // MB_OKCANCEL
                    leftButtonText = Localization.GetString(LOCALIZATION_KEY.CANCEL);
                    rightButtonText = Localization.GetString(LOCALIZATION_KEY.OK);
                    leftResult = Result.Cancel;
                    rightResult = Result.Ok;
                    break;
                case 2: // MB_ABORTRETRYIGNORE
                    leftButtonText = Localization.GetString(LOCALIZATION_KEY.ABORT);
                    middleButtonText = Localization.GetString(LOCALIZATION_KEY.IGNORE);
                    rightButtonText = Localization.GetString(LOCALIZATION_KEY.RETRY);
                    leftResult = Result.Abort;
                    middleResult = Result.Ignore;
                    rightResult = Result.Retry;
                    break;
                case 3: // MB_YESNOCANCEL
                    leftButtonText = Localization.GetString(LOCALIZATION_KEY.CANCEL);
                    middleButtonText = Localization.GetString(LOCALIZATION_KEY.NO);
                    rightButtonText = Localization.GetString(LOCALIZATION_KEY.YES);
                    leftResult = Result.Cancel;
                    middleResult = Result.No;
                    rightResult = Result.Yes;
                    break;
                case 4: // MB_YESNO
                    leftButtonText = Localization.GetString(LOCALIZATION_KEY.NO);
                    rightButtonText = Localization.GetString(LOCALIZATION_KEY.YES);
                    leftResult = Result.No;
                    rightResult = Result.Yes;
                    break;
                case 5: // MB_RETRYCANCEL
                    leftButtonText = Localization.GetString(LOCALIZATION_KEY.CANCEL);
                    rightButtonText = Localization.GetString(LOCALIZATION_KEY.RETRY);
                    leftResult = Result.Cancel;
                    rightResult = Result.Retry;
                    break;
                case 6: // MB_CANCELTRYCONTINUE
                    leftButtonText = Localization.GetString(LOCALIZATION_KEY.CANCEL);
                    middleButtonText = Localization.GetString(LOCALIZATION_KEY.RETRY);
                    rightButtonText = Localization.GetString(LOCALIZATION_KEY.CONTINUE);
                    leftResult = Result.Cancel;
                    middleResult = Result.TryAgain;
                    rightResult = Result.Continue;
                    break;
                default:
                    // unsupported button value
                    return Result.Error;
            }

            // The default result if the modal is closed.
            // For most cases, this matches the Cancel button.
            var result = leftResult;

            var handler = new ModalViewModel();

            // A button is wired and shown only when its layout supplied text; the right button is
            // always given a command and text.
            if (!string.IsNullOrEmpty(leftButtonText))
            {
                handler.LeftButtonClickedCommand = new LeftButtonClickedCommand(handler, leftResult);
                handler.LeftButtonText = leftButtonText;
                handler.LeftButtonVisibility = Visibility.Visible;
            }

            if (!string.IsNullOrEmpty(middleButtonText))
            {
                handler.MiddleButtonClickedCommand = new RightButtonClickedCommand(handler, middleResult);
                handler.MiddleButtonText = middleButtonText;
                handler.MiddleButtonVisibility = Visibility.Visible;
            }

            handler.RightButtonClickedCommand = new RightButtonClickedCommand(handler, rightResult);
            handler.RightButtonText = rightButtonText;

            handler.Title = caption;
            handler.Instructions = text;

            using (new TaskBarPause(parent))
            {
                parent.ModalViewModel = handler;

                // Overwrites the default with the result of whichever button completes the promise
                // first.
                result = handler.GetResultSync();

                parent.ModalViewModel = null;
            }
            return result;
        }

        /// <summary>
        /// Disposable guard used in a using block. The constructor pauses the parent's taskbar
        /// progress, and Dispose sets it to Normal rather than back to whatever state it had
        /// before.
        /// </summary>
        private class TaskBarPause : IDisposable
        {
            private MainWindowModel _model;

            public TaskBarPause(MainWindowModel model)
            {
                _model = model;
                _model.TaskbarProgressState = TaskbarItemProgressState.Paused;
            }

            void IDisposable.Dispose()
            {
                _model.TaskbarProgressState = TaskbarItemProgressState.Normal;
            }
        }

        /// <summary>
        /// On the bootstrapper dispatcher thread, this pushes a nested dispatcher frame so input
        /// and rendering keep running and the button click can be processed. Blocking that thread
        /// on Task.Result directly would leave no way for the click to arrive. Once the promise
        /// completes, the frame ends and Task.Result returns at once. On any other thread, or when
        /// there is no dispatcher, it simply blocks on Task.Result until the click.
        /// </summary>
        public Result GetResultSync()
        {
            Dispatcher dispatcher = EvvaTra.BootstrapperDispatcher;
            if (dispatcher != null && dispatcher.CheckAccess())
            {
                DispatcherFrame frame = new DispatcherFrame();

                // Runs on TaskScheduler.Default rather than on the dispatcher, whose thread is
                // busy inside the frame being waited on.
                _promise.Task.ContinueWith(_ => frame.Continue = false, TaskScheduler.Default);
                Dispatcher.PushFrame(frame);
            }

            return _promise.Task.Result;
        }

        public Task<Result> GetResultAsync()
        {
            return _promise.Task;
        }

        /// <summary>
        /// Called by the button commands. Retry and TryAgain are tracked under one label, while
        /// Yes, No, Ok and Continue are not tracked. Every result still completes the promise.
        /// </summary>
        public void OnButtonClicked(Result result)
        {
            // Track actions the user took on the installer screen
            switch (result)
            {
                case Result.Retry:
                case Result.TryAgain:
                    Mixpanel.TrackActOnInstallerScreen("Retry");
                    break;
                case Result.Cancel:
                    Mixpanel.TrackActOnInstallerScreen("Cancel");
                    break;
                case Result.Abort:
                    Mixpanel.TrackActOnInstallerScreen("Abort");
                    break;
                case Result.Ignore:
                    Mixpanel.TrackActOnInstallerScreen("Ignore");
                    break;
                case Result.Close:
                    Mixpanel.TrackActOnInstallerScreen("Close");
                    break;
            }
            _promise.TrySetResult(result);
        }
    }
}
