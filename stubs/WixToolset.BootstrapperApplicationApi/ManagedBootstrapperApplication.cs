// Stands in for the WiX engine API (WixToolset.BootstrapperApplicationApi) and for Burn, the engine
// behind it: a plain engine that keeps the bundle's variables and raises, on its own thread, the
// events of a plain run of one package. It installs nothing.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;

namespace WixToolset.BootstrapperApplicationApi
{
    /// <summary>
    /// Run turns the process arguments into engine variables and a command, then calls OnCreate and
    /// Run on the application. The engine's Detect, Plan and Apply only queue work, which one
    /// background thread runs in order; it raises a fixed set of events on the application and
    /// turns a cancelling handler into a user-exit status. Quit ends that queue.
    /// </summary>
    public static class ManagedBootstrapperApplication
    {
        /// <summary>
        /// Starts the application as Burn does: reads the bundle's command line (/uninstall, /passive,
        /// /quiet and Name=Value variables), hands it the engine and the command, then runs it.
        /// </summary>
        public static void Run(BootstrapperApplication application)
        {
            var engine = new Engine(application);
            var command = new Command { Action = LaunchAction.Install, Display = Display.Full };
            foreach (var argument in Environment.GetCommandLineArgs().Skip(1))
            {
                var switchName = argument.TrimStart('/', '-').ToLowerInvariant();
                var separator = argument.IndexOf('=');
                if (separator > 0)
                {
                    engine.Variables[argument.Substring(0, separator)] = argument.Substring(separator + 1);
                }
                else if (switchName == "uninstall")
                {
                    command.Action = LaunchAction.Uninstall;
                }
                else if (switchName == "passive")
                {
                    command.Display = Display.Passive;
                }
                else if (switchName == "quiet")
                {
                    command.Display = Display.None;
                }
            }
            application.OnCreate(engine, command);
            application.Run();
        }

        private sealed class Command : IBootstrapperCommand
        {
            public LaunchAction Action { get; set; }
            public Display Display { get; set; }
        }

        private sealed class Engine : IEngine
        {
            private const int ErrorInstallUserExit = unchecked((int)0x80070642);

            private readonly BootstrapperApplication _application;
            private readonly BlockingCollection<Action> _queue = new BlockingCollection<Action>();
            private readonly object _logLocker = new object();
            private LaunchAction _plannedAction;

            public Engine(BootstrapperApplication application)
            {
                _application = application;
                // The log path and the bundle version are fixed values here, whereas Burn sets
                // these variables from the bundle it runs.
                Variables["WixBundleLog"] = Path.Combine(Path.GetTempPath(), "EvvaTra_bundle.log");
                Variables["WixBundleVersion"] = "1.0.0.0";
                new Thread(() =>
                {
                    foreach (var step in _queue.GetConsumingEnumerable())
                    {
                        step();
                    }
                }) { IsBackground = true, Name = "Engine" }.Start();
            }

            public ConcurrentDictionary<string, string> Variables { get; } = new ConcurrentDictionary<string, string>();

            private string PackageId => GetVariableString("PlanPackageName");

            public void Detect()
            {
                _queue.Add(() =>
                {
                    var status = RunPhase(() =>
                    {
                        Step(new DetectBeginEventArgs { RegistrationType = RegistrationType.None, PackageCount = 1 });
                        // Exactly one package is reported, and it is always Absent; Burn reports
                        // the state it actually detects on the machine.
                        _application.Raise(new DetectPackageCompleteEventArgs { PackageId = PackageId, State = PackageState.Absent });
                    });
                    _application.Raise(new DetectCompleteEventArgs { Status = status });
                });
            }

            public void Plan(LaunchAction action)
            {
                _queue.Add(() =>
                {
                    _plannedAction = action;
                    var status = RunPhase(() =>
                    {
                        Step(new PlanBeginEventArgs());
                        Step(new PlanPackageBeginEventArgs
                        {
                            PackageId = PackageId,
                            CurrentState = PackageState.Absent,
                            State = action == LaunchAction.Uninstall ? RequestState.Absent : RequestState.Present
                        });
                    });
                    _application.Raise(new PlanCompleteEventArgs { Status = status });
                });
            }

            /// <summary>
            /// hwndParent is ignored in this stub; Burn uses it as the parent window for the UI it
            /// shows during apply.
            /// </summary>
            public void Apply(IntPtr hwndParent)
            {
                _queue.Add(() =>
                {
                    var status = RunPhase(() =>
                    {
                        var packageId = PackageId;
                        Step(new ApplyBeginEventArgs());
                        Step(new CacheBeginEventArgs());
                        Step(new CachePackageBeginEventArgs { PackageId = packageId });
                        do
                        {
                            Step(new CacheAcquireBeginEventArgs { PackageOrContainerId = packageId, PayloadId = packageId });
                            Step(new CacheAcquireResolvingEventArgs { PackageOrContainerId = packageId, Action = CacheResolveOperation.Download });
                            for (var progress = 0; progress <= 100; progress += 10)
                            {
                                Step(new CacheAcquireProgressEventArgs { Progress = progress, Total = 100, OverallPercentage = progress });
                            }
                        }
                        while (_application.Raise(new CacheAcquireCompleteEventArgs { PackageOrContainerId = packageId }).Action == BOOTSTRAPPER_CACHEACQUIRECOMPLETE_ACTION.Retry);
                        Step(new CacheVerifyBeginEventArgs());
                        _application.Raise(new CacheVerifyCompleteEventArgs());
                        _application.Raise(new CacheCompleteEventArgs());
                        do
                        {
                            Step(new ExecutePackageBeginEventArgs { PackageId = packageId, ShouldExecute = true });
                            for (var progress = 0; progress <= 100; progress += 10)
                            {
                                Step(new ExecuteProgressEventArgs { ProgressPercentage = progress, OverallPercentage = progress });
                            }
                        }
                        while (_application.Raise(new ExecutePackageCompleteEventArgs { PackageId = packageId }).Action == BOOTSTRAPPER_EXECUTEPACKAGECOMPLETE_ACTION.Retry);
                        _application.Raise(new ExecuteCompleteEventArgs());
                    });
                    Log(LogLevel.Standard, $"Apply of {_plannedAction} complete, status 0x{status:X8}");
                    _application.Raise(new ApplyCompleteEventArgs { Status = status });
                });
            }

            /// <summary>
            /// Runs the events of one phase and gives its status: ERROR_INSTALL_USEREXIT once a
            /// handler cancels, the failure of a handler that throws, else success.
            /// </summary>
            private int RunPhase(Action events)
            {
                try
                {
                    events();
                    return 0;
                }
                catch (OperationCanceledException)
                {
                    return ErrorInstallUserExit;
                }
                catch (Exception e)
                {
                    Log(LogLevel.Error, e.ToString());
                    return e.HResult;
                }
            }

            private void Step<T>(T args) where T : CancellableHResultEventArgs
            {
                if (_application.Raise(args).Cancel)
                {
                    throw new OperationCanceledException();
                }
            }

            public string GetVariableString(string name)
            {
                if (!Variables.TryGetValue(name, out var value))
                {
                    throw new KeyNotFoundException($"Variable {name} is not set.");
                }
                return value;
            }

            public string GetVariableVersion(string name)
            {
                return new Version(GetVariableString(name)).ToString();
            }

            public int CompareVersions(string version1, string version2)
            {
                return new Version(version1).CompareTo(new Version(version2));
            }

            /// <summary>Replaces each [Name] with the variable's value; an unset one gives an empty text.</summary>
            public string FormatString(string format)
            {
                // Only a bracketed name made of word characters is replaced here; Burn's
                // formatting also handles escapes such as [\[].
                return Regex.Replace(format, @"\[(\w+)\]", match => Variables.TryGetValue(match.Groups[1].Value, out var value) ? value : string.Empty);
            }

            public void Log(LogLevel level, string message)
            {
                lock (_logLocker)
                {
                    File.AppendAllText(GetVariableString("WixBundleLog"), $"[{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff}] {level}: {message}{Environment.NewLine}");
                }
            }

            /// <summary>No parent bundle embeds this one, so the progress is only logged.</summary>
            public int SendEmbeddedProgress(int progressPercentage, int overallPercentage)
            {
                Log(LogLevel.Standard, $"Embedded progress {progressPercentage}% of {overallPercentage}%");
                return 0;
            }

            public int SendEmbeddedError(int errorCode, string message, int uiHint)
            {
                Log(LogLevel.Error, $"Embedded error {errorCode}: {message}");
                return 0;
            }

            public void Quit(int exitCode)
            {
                Log(LogLevel.Standard, $"Quit with exit code {exitCode}");
                Environment.ExitCode = exitCode;
                _queue.CompleteAdding();
            }
        }
    }
}
