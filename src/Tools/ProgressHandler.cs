/*
 * Keeps the single shared view-model for the installer's progress display and raises
 * PropertyChanged for each bound value. Setting Progress rewrites the label text, the percent
 * string and the taskbar fraction together, and setting IsInstallationFinished swaps every brush
 * and the percent visibility between finished and default looks. The private constructor goes
 * through those setters, so the initial look comes from the same code as later changes.
 */
namespace BA.Tools
{
    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Media;

    public sealed class ProgressHandler : INotifyPropertyChanged
    {
        /// <summary>
        /// Created once and shared by every binding.
        /// </summary>
        private static readonly Brush _defaultLabelBrush = new SolidColorBrush((Color) ColorConverter.ConvertFromString("#999999"));
        private static readonly Brush _defaultProgressBarForegroundBrush = new SolidColorBrush((Color) ColorConverter.ConvertFromString("#54C0D4"));
        private static readonly Brush _defaultProgressBarBorderBrush = new SolidColorBrush((Color) ColorConverter.ConvertFromString("#B4B4B4"));
        private static readonly Brush _InstallationFinishedBrush = new SolidColorBrush((Color) ColorConverter.ConvertFromString("#39AF30"));

        private Brush _LabelBrush = _defaultLabelBrush;
        public Brush LabelBrush
        {
            get => _LabelBrush;

            set
            {
                _LabelBrush = value;
                OnPropertyChanged("LabelBrush");
            }
        }

        private Brush _ProgressBarForegroundBrush = _defaultProgressBarForegroundBrush;
        public Brush ProgressBarForegroundBrush
        {
            get => _ProgressBarForegroundBrush;

            set
            {
                _ProgressBarForegroundBrush = value;
                OnPropertyChanged("ProgressBarForegroundBrush");
            }
        }

        private Brush _ProgressBarBorderBrush = _defaultProgressBarBorderBrush;
        public Brush ProgressBarBorderBrush
        {
            get => _ProgressBarBorderBrush;

            set
            {
                _ProgressBarBorderBrush = value;
                OnPropertyChanged("ProgressBarBorderBrush");
            }
        }

        private Visibility _IsPercentVisible;
        public Visibility IsPercentVisible
        {
            get => _IsPercentVisible;

            set
            {
                _IsPercentVisible = value;
                OnPropertyChanged("IsPercentVisible");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Nothing is raised when there are no subscribers.
        /// </summary>
        public void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private string _progressText;
        public string ProgressText
        {
            get => _progressText;

            set
            {
                // Progress assigns this text on every update, so this check limits notifications
                // to real changes, for example one event for a whole run of updates below 80.
                if ( _progressText == value )
                {
                    return;
                }
                _progressText = value;
                OnPropertyChanged("ProgressText");
            }
        }

        private bool _IsInstallationFinished;
        public bool IsInstallationFinished
        {
            get => _IsInstallationFinished;

            set
            {
                // The whole look is reapplied on every set, even with an unchanged value; the
                // false branch leaves ProgressText as it is until Progress is set again.
                _IsInstallationFinished = value;

                if ( _IsInstallationFinished )
                {
                    IsPercentVisible = Visibility.Collapsed;
                    LabelBrush = _InstallationFinishedBrush;
                    ProgressBarForegroundBrush = _InstallationFinishedBrush;
                    ProgressBarBorderBrush = _InstallationFinishedBrush;
                    ProgressText = Localization.GetString(Enums.LOCALIZATION_KEY.INSTALLATION_FINISHED);
                }
                else
                {
                    IsPercentVisible = Visibility.Visible;
                    LabelBrush = _defaultLabelBrush;
                    ProgressBarForegroundBrush = _defaultProgressBarForegroundBrush;
                    ProgressBarBorderBrush = _defaultProgressBarBorderBrush;
                }
            }
        }

        private int _progress;

        public int Progress
        {
            get => _progress;
            set
            {
                _progress = value;
                // The wording is chosen again on each update from IsInstallEnabled, picking
                // INSTALL or UPDATE.
                string progressText = Localization.GetString(BootstrapperLaunchActionHandler.IsInstallEnabled() ? Enums.LOCALIZATION_KEY.INSTALL : Enums.LOCALIZATION_KEY.UPDATE);

                // Example: 79 shows only the install or update label, while 80 and above appends
                // the ALMOST_DONE text.
                if ( _progress < 80 )
                {
                    ProgressText = progressText;
                }
                else
                {
                    ProgressText = $"{progressText} {Localization.GetString(Enums.LOCALIZATION_KEY.ALMOST_DONE)}";
                }

                OnPropertyChanged("Progress");
                // TaskbarProgress has no setter of its own, so its change is announced here.
                OnPropertyChanged("TaskbarProgress");

                // Not clamped: 42 gives "42%", and 130 would give "130%" while the taskbar value
                // stays at 1.0.
                ProgressFormatValue = $"{_progress}%";
            }
        }

        public double TaskbarProgress
        {
            // Clamps to 0..100 and then scales to 0.0..1.0: 150 gives 1.0, -5 gives 0.0 and 42
            // gives 0.42.
            get => Math.Max(0, Math.Min(100, _progress)) / 100.0;
        }

        private string _progressFormatValue;
        public string ProgressFormatValue
        {
            get => _progressFormatValue;

            private set
            {
                _progressFormatValue = value;
                OnPropertyChanged("ProgressFormatValue");
            }
        }

        /// <summary>
        /// Lazy builds the one instance on first use of Instance, with thread-safe creation by
        /// default.
        /// </summary>
        private static readonly Lazy<ProgressHandler> lazy = new Lazy<ProgressHandler>(() => new ProgressHandler());
        public static ProgressHandler Instance
        {
            get => lazy.Value;
        }

        private ProgressHandler()
        {
            IsPercentVisible = Visibility.Visible;
            // Runs the false branch, which sets the default brushes; ProgressText and
            // ProgressFormatValue stay null until Progress is first set.
            IsInstallationFinished = false;
        }
    }
}
