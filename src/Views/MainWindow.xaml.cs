using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Interop;
using BA.Tools;
using BA.ViewModels;

namespace BA.Views
{
    /// <summary>
    /// The installer window: shows the page and the modal of its MainWindowModel, and closes only
    /// once the model has allowed it.
    /// </summary>
    public partial class MainWindow : Window
    {
        private readonly MainWindowModel _model;

        /// <summary>
        /// The window's handle once it has one; the engine takes it as the parent of its own UI.
        /// </summary>
        public static IntPtr ViewWindowHandle { get; private set; }

        public MainWindow(MainWindowModel model)
        {
            InitializeComponent();
            _model = model;
            DataContext = model;
            model.CloseEvent += (sender, args) => Close();
            model.EnableCloseButtonEvent += (sender, args) => CloseButton.IsEnabled = args.Enabled;
        }

        private void OnSourceInitialized(object sender, EventArgs e)
        {
            ViewWindowHandle = new WindowInteropHelper(this).Handle;
        }

        private void OnTitleBarMouseDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }

        private void OnCloseButtonClick(object sender, RoutedEventArgs e)
        {
            _model.ExitExecuteAsync();
        }

        private void OnClosing(object sender, CancelEventArgs e)
        {
            // A close the model has not allowed yet goes through its cancel flow, which asks or
            // closes. It runs after this event, since WPF refuses a Close while the window is
            // closing.
            if (!_model.IsCancelConfirmed)
            {
                e.Cancel = true;
                Dispatcher.BeginInvoke(new Action(_model.ExitExecuteAsync));
                return;
            }
            _model.OnMainWindowClosing(sender, e);
        }

        private void OnClosed(object sender, EventArgs e)
        {
            Dispatcher.InvokeShutdown();
        }

        /// <summary>
        /// Shows the agreement text with its one HTML link as a hyperlink that opens in the browser.
        /// </summary>
        private void OnAgreementLoaded(object sender, RoutedEventArgs e)
        {
            var textBlock = (TextBlock)sender;
            var agreement = ((WelcomePageViewModel)textBlock.DataContext).Agreement;
            var link = Regex.Match(agreement, "^(.*)<a href=\"([^\"]*)\"[^>]*>(.*)</a>(.*)$", RegexOptions.Singleline);
            textBlock.Inlines.Clear();
            if (!link.Success)
            {
                textBlock.Inlines.Add(new Run(agreement));
                return;
            }
            var hyperlink = new Hyperlink(new Run(link.Groups[3].Value)) { NavigateUri = new Uri(link.Groups[2].Value) };
            hyperlink.RequestNavigate += (s, args) => Process.Start(new ProcessStartInfo(args.Uri.AbsoluteUri) { UseShellExecute = true });
            textBlock.Inlines.Add(new Run(link.Groups[1].Value));
            textBlock.Inlines.Add(hyperlink);
            textBlock.Inlines.Add(new Run(link.Groups[4].Value));
        }
    }
}
