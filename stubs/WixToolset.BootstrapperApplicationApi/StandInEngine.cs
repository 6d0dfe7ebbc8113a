// Stand-in for the WiX Burn engine: runs detect, plan and apply over the bundle's packages without installing anything.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
#if WIX_MBA_CORE
namespace WixToolset.Mba.Core
#else
namespace WixToolset.BootstrapperApplicationApi
#endif
{
    /// <summary>
    /// A plain engine for running a bootstrapper application without the real one. Detect, Plan and
    /// Apply return at once and run in order on the engine's own thread, raising the application's
    /// callbacks for each package of the bundle data; apply installs nothing, it only moves the
    /// recorded package and feature states and the installed version, which it keeps in a state file
    /// that detect reads back (see EngineStateFile). Variables live in a dictionary; the log is
    /// written to the file named by WixBundleLog.
    /// </summary>
    public class StandInEngine : IEngine
    {
        /// <summary>
        /// The HRESULT of ERROR_INSTALL_USEREXIT, reported when the application cancels.
        /// </summary>
        public const int UserExit = unchecked((int)0x80070642);

        private const int MessageBoxIconErrorOk = 0x10;

        private readonly IBootstrapperCommand _command;
        private readonly BundleInfo _bundle;
        private readonly Dictionary<string, string> _variables = new Dictionary<string, string>();
        private readonly HashSet<string> _formattedVariables = new HashSet<string>();
        private readonly Dictionary<string, FeatureState> _plannedFeatureStates = new Dictionary<string, FeatureState>();
        private readonly BlockingCollection<Action> _work = new BlockingCollection<Action>();
        private readonly object _lock = new object();
        private BootstrapperApplication _application;
        private LaunchAction _plannedAction;
        private ApplyRestart _restart;
        private int _exitCode;

        public StandInEngine(IBootstrapperCommand command, BootstrapperApplicationData data)
        {
            _command = command;
            _bundle = data.Bundle;
            _variables["WixBundleAction"] = ((int)command.Action).ToString();
            _variables["WixBundleLog"] = Path.Combine(Path.GetTempPath(), $"Bundle_{DateTime.Now:yyyyMMddHHmmss}.log");
            _variables["ProgramFiles6432Folder"] = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + Path.DirectorySeparatorChar;
        }

        /// <summary>
        /// Folder of the state file that apply writes and detect reads; from the setting
        /// INSTALLER_ENGINE_STATE_FOLDER, else %LocalAppData%\InstallerEngine.
        /// </summary>
        public string StateFolder { get; set; } = EngineStateFile.DefaultFolder();

        /// <summary>
        /// Detected state of each package by id; a package not listed is absent. Detect reads it
        /// from the state file; apply updates it.
        /// </summary>
        public IDictionary<string, PackageState> PackageStates { get; } = new Dictionary<string, PackageState>();

        /// <summary>
        /// Detected state of each MSI feature by "PackageId/FeatureId"; a feature not listed is
        /// local when its package is present, else absent. Detect reads it from the state file;
        /// apply updates it from the plan.
        /// </summary>
        public IDictionary<string, FeatureState> FeatureStates { get; } = new Dictionary<string, FeatureState>();

        /// <summary>
        /// Version of the bundle already on the machine, or null. Detect reads it from the state file
        /// and reports it as a related bundle (and as related product of each present package); a
        /// successful apply sets it to WixBundleVersion, or clears it after an uninstall.
        /// </summary>
        public string InstalledVersion { get; private set; }

        /// <summary>
        /// HRESULT that executing a package gives, by package id; a package not listed succeeds.
        /// A failure is reported through the Error callback first; 3010 or 1641 succeeds and
        /// completes the apply with a restart required or initiated.
        /// </summary>
        public IDictionary<string, int> PackageResults { get; } = new Dictionary<string, int>();

        /// <summary>
        /// Files reported in use when a package executes, by package id.
        /// </summary>
        public IDictionary<string, IList<string>> FilesInUse { get; } = new Dictionary<string, IList<string>>();

        /// <summary>
        /// Runs the application: the Create callback, its Run on the calling thread (which must be
        /// an STA thread for a WPF application), then Shutdown. Returns the code given to Quit.
        /// </summary>
        public int Run(BootstrapperApplication application)
        {
            _application = application;
            var thread = new Thread(() =>
            {
                foreach (var work in _work.GetConsumingEnumerable())
                {
                    work();
                }
            });
            thread.IsBackground = true;
            thread.Name = "Engine";
            thread.Start();

            application.OnCreate(new CreateEventArgs(this, _command));
            application.Run();
            Stop();
            application.OnShutdown(new ShutdownEventArgs());
            return _exitCode;
        }

        public bool ContainsVariable(string name)
        {
            lock (_lock)
            {
                return _variables.ContainsKey(name);
            }
        }

        public string GetVariableString(string name)
        {
            string value;
            bool formatted;
            lock (_lock)
            {
                if (!_variables.TryGetValue(name, out value))
                {
                    throw new KeyNotFoundException($"Variable '{name}' is not set.");
                }

                formatted = _formattedVariables.Contains(name);
            }

            return formatted ? FormatString(value) : value;
        }

        public void SetVariableString(string name, string value, bool formatted)
        {
            lock (_lock)
            {
                _variables[name] = value;
                if (formatted)
                {
                    _formattedVariables.Add(name);
                }
                else
                {
                    _formattedVariables.Remove(name);
                }
            }
        }

        public string FormatString(string format)
        {
            if (format == null)
            {
                return null;
            }

            return Regex.Replace(format, @"\[([^\[\]]+)\]", match => ContainsVariable(match.Groups[1].Value) ? GetVariableString(match.Groups[1].Value) : string.Empty);
        }

        public bool EvaluateCondition(string condition)
        {
            return new ConditionEvaluator(name => ContainsVariable(name) ? GetVariableString(name) : null).Evaluate(condition);
        }

        public void Log(LogLevel level, string message)
        {
            var path = ContainsVariable("WixBundleLog") ? GetVariableString("WixBundleLog") : null;
            if (string.IsNullOrEmpty(path))
            {
                return;
            }

            lock (_lock)
            {
                File.AppendAllText(path, $"[{DateTime.Now:HH:mm:ss}] {level}: {message}{Environment.NewLine}");
            }
        }

        public void Detect()
        {
            Enqueue(DoDetect);
        }

        public void Plan(LaunchAction action)
        {
            Enqueue(() => DoPlan(action));
        }

        public void Apply(IntPtr hwndParent)
        {
            Enqueue(DoApply);
        }

        /// <summary>
        /// Keeps the exit code and stops the engine thread once the work already asked for is done.
        /// </summary>
        public void Quit(int exitCode)
        {
            _exitCode = exitCode;
            Stop();
        }

        private void Enqueue(Action work)
        {
            lock (_lock)
            {
                if (!_work.IsAddingCompleted)
                {
                    _work.Add(work);
                }
            }
        }

        private void Stop()
        {
            lock (_lock)
            {
                if (!_work.IsAddingCompleted)
                {
                    _work.CompleteAdding();
                }
            }
        }

        private void DoDetect()
        {
            InstalledVersion = EngineStateFile.Read(StateFolder, PackageStates, FeatureStates);
            if (InstalledVersion != null)
            {
                _application.OnDetectRelatedBundle(new DetectRelatedBundleEventArgs(InstalledVersion));
            }

            foreach (var package in _bundle.Packages)
            {
                var state = StateOf(package);
                _application.OnDetectPackageBegin(new DetectPackageBeginEventArgs(package.Id));
                if (InstalledVersion != null && state == PackageState.Present)
                {
                    _application.OnDetectRelatedMsiPackage(new DetectRelatedMsiPackageEventArgs(package.Id, InstalledVersion));
                }

                foreach (var feature in package.Features)
                {
                    _application.OnDetectMsiFeature(new DetectMsiFeatureEventArgs(package.Id, feature, FeatureStateOf(package, feature)));
                }

                _application.OnDetectPackageComplete(new DetectPackageCompleteEventArgs(package.Id, state));
            }

            _application.OnDetectComplete(new DetectCompleteEventArgs(0));
        }

        private void DoPlan(LaunchAction action)
        {
            _plannedAction = action;
            _plannedFeatureStates.Clear();
            foreach (var package in _bundle.Packages)
            {
                foreach (var feature in package.Features)
                {
                    // Install asks for every feature, uninstall for none; modify and repair keep what is there.
                    var requested = action == LaunchAction.Uninstall ? FeatureState.Absent
                        : action == LaunchAction.Install ? FeatureState.Local
                        : FeatureStateOf(package, feature);
                    var args = new PlanMsiFeatureEventArgs(package.Id, feature, requested);
                    _application.OnPlanMsiFeature(args);
                    _plannedFeatureStates[Key(package.Id, feature)] = args.State;
                }
            }

            _application.OnPlanComplete(new PlanCompleteEventArgs(0));
        }

        private void DoApply()
        {
            var begin = new ApplyBeginEventArgs();
            _application.OnApplyBegin(begin);
            var status = begin.Cancel ? UserExit : 0;
            _restart = ApplyRestart.None;

            // Packages are cached and installed in chain order and removed in reverse order.
            var removing = _plannedAction == LaunchAction.Uninstall;
            var packages = removing ? _bundle.Packages.Reverse().ToList() : _bundle.Packages.ToList();
            for (var i = 0; i < packages.Count && status >= 0 && !removing; i++)
            {
                status = Cache(packages[i]);
            }

            for (var i = 0; i < packages.Count && status >= 0; i++)
            {
                status = Execute(packages[i], (i + 1) * 100 / packages.Count, removing);
            }

            if (status >= 0)
            {
                InstalledVersion = removing ? null : ContainsVariable("WixBundleVersion") ? GetVariableString("WixBundleVersion") : InstalledVersion;
            }

            EngineStateFile.Write(StateFolder, InstalledVersion, PackageStates, FeatureStates);
            _application.OnApplyComplete(new ApplyCompleteEventArgs(status, _restart));
        }

        private int Cache(PackageInfo package)
        {
            var begin = new CacheAcquireBeginEventArgs();
            var resolving = new CacheAcquireResolvingEventArgs();
            var progress = new CacheAcquireProgressEventArgs();
            _application.OnCacheAcquireBegin(begin);
            if (!begin.Cancel)
            {
                _application.OnCacheAcquireResolving(resolving);
            }

            if (!begin.Cancel && !resolving.Cancel)
            {
                _application.OnCacheAcquireProgress(progress);
            }

            var status = begin.Cancel || resolving.Cancel || progress.Cancel ? UserExit : 0;
            _application.OnCachePackageComplete(new CachePackageCompleteEventArgs(status));
            return status;
        }

        private int Execute(PackageInfo package, int overallPercentage, bool removing)
        {
            var begin = new ExecutePackageBeginEventArgs(package.Id);
            _application.OnExecutePackageBegin(begin);
            var status = begin.Cancel ? UserExit : 0;

            if (status == 0 && FilesInUse.TryGetValue(package.Id, out var files) && files.Count > 0)
            {
                var filesInUse = new ExecuteFilesInUseEventArgs(files);
                _application.OnExecuteFilesInUse(filesInUse);
                status = filesInUse.Result == Result.Cancel || filesInUse.Result == Result.Abort ? UserExit : 0;
            }

            if (status == 0)
            {
                var executeProgress = new ExecuteProgressEventArgs(overallPercentage);
                var progress = new ProgressEventArgs();
                _application.OnExecuteProgress(executeProgress);
                _application.OnProgress(progress);
                status = executeProgress.Cancel || progress.Cancel ? UserExit : 0;
            }

            PackageResults.TryGetValue(package.Id, out var result);
            if (status == 0 && result < 0)
            {
                var code = result & 0xFFFF;
                var error = new ErrorEventArgs(code, new Win32Exception(code).Message, MessageBoxIconErrorOk, new List<string>());
                _application.OnError(error);
                status = error.Result == Result.Cancel || error.Result == Result.Abort ? UserExit : result;
            }

            if (status == 0 && result > 0)
            {
                _restart = result == 1641 ? ApplyRestart.RestartInitiated : ApplyRestart.RestartRequired;
            }

            if (status == 0)
            {
                PackageStates[package.Id] = removing ? PackageState.Absent : PackageState.Present;
                foreach (var feature in package.Features)
                {
                    var key = Key(package.Id, feature);
                    FeatureStates[key] = removing ? FeatureState.Absent
                        : _plannedFeatureStates.TryGetValue(key, out var planned) ? planned : FeatureState.Local;
                }
            }

            _application.OnExecutePackageComplete(new ExecutePackageCompleteEventArgs(package.Id, status == 0 && result > 0 ? result : status));
            return status;
        }

        private PackageState StateOf(PackageInfo package)
        {
            return PackageStates.TryGetValue(package.Id, out var state) ? state : PackageState.Absent;
        }

        private FeatureState FeatureStateOf(PackageInfo package, string feature)
        {
            if (FeatureStates.TryGetValue(Key(package.Id, feature), out var state))
            {
                return state;
            }

            return StateOf(package) == PackageState.Present ? FeatureState.Local : FeatureState.Absent;
        }

        private static string Key(string packageId, string featureId)
        {
            return packageId + "/" + featureId;
        }
    }
}
