// Stand-in for the WiX Burn engine as the v3 bootstrapper core shows it: runs detect, plan and apply without installing anything.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;

namespace Microsoft.Tools.WindowsInstallerXml.Bootstrapper
{
    /// <summary>
    /// A plain engine for running a bootstrapper application without the real one. The packages
    /// come from the bundle's BootstrapperApplicationData.xml (WixPackageProperties and
    /// WixPackageFeatureInfo). Detect, Plan and Apply return at once and run in order on the
    /// engine's own thread, raising the application's callbacks; apply installs nothing, it only
    /// moves the recorded package and feature states. A callback answering Cancel or Abort stops
    /// the step with ERROR_INSTALL_USEREXIT. The log is written to the file named by WixBundleLog.
    /// </summary>
    public class Engine
    {
        /// <summary>
        /// The HRESULT of ERROR_INSTALL_USEREXIT, reported when the application cancels.
        /// </summary>
        public const int UserExit = unchecked((int)0x80070642);

        private const int MessageBoxIconErrorOk = 0x10;

        private readonly Command _command;
        private readonly List<BundlePackage> _packages = new List<BundlePackage>();
        private readonly Dictionary<string, RequestState> _plannedPackageStates = new Dictionary<string, RequestState>();
        private readonly Dictionary<string, FeatureState> _plannedFeatureStates = new Dictionary<string, FeatureState>();
        private readonly BlockingCollection<Action> _work = new BlockingCollection<Action>();
        private readonly object _lock = new object();
        private BootstrapperApplication _application;
        private LaunchAction _plannedAction;
        private int _exitCode;

        public Engine(Command command, string bundleDataPath)
        {
            _command = command;
            var elements = XDocument.Load(bundleDataPath).Descendants().ToList();
            foreach (var element in elements.Where(e => e.Name.LocalName == "WixPackageProperties"))
            {
                _packages.Add(new BundlePackage((string)element.Attribute("Package")));
            }

            foreach (var element in elements.Where(e => e.Name.LocalName == "WixPackageFeatureInfo"))
            {
                _packages.FirstOrDefault(p => p.Id == (string)element.Attribute("Package"))?.Features.Add((string)element.Attribute("Feature"));
            }

            NumericVariables["WixBundleAction"] = (long)command.Action;
            StringVariables["WixBundleLog"] = Path.Combine(Path.GetTempPath(), $"Bundle_{DateTime.Now:yyyyMMddHHmmss}.log");
            StringVariables["ProgramFiles6432Folder"] = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + Path.DirectorySeparatorChar;
        }

        public Variables<string> StringVariables { get; } = new Variables<string>();

        public Variables<long> NumericVariables { get; } = new Variables<long>();

        /// <summary>
        /// Detected state of each package by id; a package not listed is absent. Apply updates it.
        /// </summary>
        public IDictionary<string, PackageState> PackageStates { get; } = new Dictionary<string, PackageState>();

        /// <summary>
        /// Detected state of each MSI feature by "PackageId/FeatureId"; a feature not listed is
        /// local when its package is present, else absent. Apply updates it from the plan.
        /// </summary>
        public IDictionary<string, FeatureState> FeatureStates { get; } = new Dictionary<string, FeatureState>();

        /// <summary>
        /// Version of the bundle already on the machine, or null. Detect reports it as a related
        /// bundle (and as related product of each present package), a downgrade when it is newer
        /// than WixBundleVersion; a successful apply sets it to WixBundleVersion, or clears it after
        /// an uninstall.
        /// </summary>
        public Version InstalledVersion { get; set; }

        /// <summary>
        /// HRESULT that executing a package gives, by package id; a package not listed succeeds.
        /// A failure is reported through the Error callback first.
        /// </summary>
        public IDictionary<string, int> PackageResults { get; } = new Dictionary<string, int>();

        /// <summary>
        /// Files reported in use when a package executes, by package id.
        /// </summary>
        public IDictionary<string, IList<string>> FilesInUse { get; } = new Dictionary<string, IList<string>>();

        /// <summary>
        /// Runs the application on the calling thread (an STA thread for a WPF application), then
        /// its Shutdown callback. Returns the code given to Quit.
        /// </summary>
        public int Run(BootstrapperApplication application)
        {
            _application = application;
            application.Engine = this;
            application.Command = _command;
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

            application.Run();
            Stop();
            application.OnShutdown(new ShutdownEventArgs());
            return _exitCode;
        }

        /// <summary>
        /// Replaces each [Name] in the text with the value of that variable.
        /// </summary>
        public string FormatString(string format)
        {
            return format == null ? null : Regex.Replace(format, @"\[([^\[\]]+)\]", match => ValueOf(match.Groups[1].Value) ?? string.Empty);
        }

        public bool EvaluateCondition(string condition)
        {
            return new ConditionEvaluator(ValueOf).Evaluate(condition);
        }

        public void Log(LogLevel level, string message)
        {
            var path = ValueOf("WixBundleLog");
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

        private string ValueOf(string name)
        {
            return StringVariables.Contains(name) ? StringVariables[name]
                : NumericVariables.Contains(name) ? NumericVariables[name].ToString() : null;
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
            if (InstalledVersion != null)
            {
                // The installed bundle is compared with the version of this one, when it is known.
                var operation = RelatedOperation.None;
                if (Version.TryParse(ValueOf("WixBundleVersion"), out var bundleVersion))
                {
                    operation = InstalledVersion > bundleVersion ? RelatedOperation.Downgrade
                        : InstalledVersion < bundleVersion ? RelatedOperation.MajorUpgrade : RelatedOperation.None;
                }

                _application.OnDetectRelatedBundle(new DetectRelatedBundleEventArgs(InstalledVersion, operation));
                foreach (var package in _packages.Where(p => StateOf(p) == PackageState.Present))
                {
                    _application.OnDetectRelatedMsiPackage(new DetectRelatedMsiPackageEventArgs(package.Id, InstalledVersion, operation));
                }
            }

            foreach (var package in _packages)
            {
                foreach (var feature in package.Features)
                {
                    _application.OnDetectMsiFeature(new DetectMsiFeatureEventArgs(package.Id, feature, FeatureStateOf(package, feature)));
                }

                _application.OnDetectPackageComplete(new DetectPackageCompleteEventArgs(package.Id, StateOf(package)));
            }

            _application.OnDetectComplete(new DetectCompleteEventArgs(0));
        }

        private void DoPlan(LaunchAction action)
        {
            _plannedAction = action;
            _plannedPackageStates.Clear();
            _plannedFeatureStates.Clear();
            foreach (var package in _packages)
            {
                var packageArgs = new PlanPackageBeginEventArgs(package.Id,
                    action == LaunchAction.Uninstall ? RequestState.Absent : action == LaunchAction.Repair ? RequestState.Repair : RequestState.Present);
                _application.OnPlanPackageBegin(packageArgs);
                _plannedPackageStates[package.Id] = packageArgs.State;

                foreach (var feature in package.Features)
                {
                    // Install asks for every feature, uninstall for none; modify and repair keep what is there.
                    var requested = action == LaunchAction.Uninstall ? FeatureState.Absent
                        : action == LaunchAction.Install ? FeatureState.Local
                        : FeatureStateOf(package, feature);
                    var featureArgs = new PlanMsiFeatureEventArgs(package.Id, feature, requested);
                    _application.OnPlanMsiFeature(featureArgs);
                    _plannedFeatureStates[Key(package.Id, feature)] = featureArgs.State;
                }
            }

            _application.OnPlanComplete(new PlanCompleteEventArgs(0));
        }

        private void DoApply()
        {
            var begin = new ApplyBeginEventArgs();
            _application.OnApplyBegin(begin);
            var status = IsCancel(begin.Result) ? UserExit : 0;

            // Packages planned to no action are left alone; the others are cached and installed in
            // chain order, or removed in reverse order.
            var removing = _plannedAction == LaunchAction.Uninstall;
            var packages = (removing ? Enumerable.Reverse(_packages) : _packages)
                .Where(p => !_plannedPackageStates.TryGetValue(p.Id, out var requested) || requested != RequestState.None)
                .ToList();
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
                InstalledVersion = removing ? null : Version.TryParse(ValueOf("WixBundleVersion"), out var bundleVersion) ? bundleVersion : InstalledVersion;
            }

            _application.OnApplyComplete(new ApplyCompleteEventArgs(status, ApplyRestart.None));
        }

        private int Cache(BundlePackage package)
        {
            var begin = new CacheAcquireBeginEventArgs(package.Id, CacheOperation.Copy);
            var resolve = new ResolveSourceEventArgs(package.Id);
            var progress = new CacheAcquireProgressEventArgs();
            _application.OnCacheAcquireBegin(begin);
            if (!IsCancel(begin.Result))
            {
                _application.OnResolveSource(resolve);
            }

            if (!IsCancel(begin.Result) && !IsCancel(resolve.Result))
            {
                _application.OnCacheAcquireProgress(progress);
            }

            var status = IsCancel(begin.Result) || IsCancel(resolve.Result) || IsCancel(progress.Result) ? UserExit : 0;
            var complete = new CacheAcquireCompleteEventArgs(package.Id, status);
            _application.OnCacheAcquireComplete(complete);
            var packageComplete = new CachePackageCompleteEventArgs(status);
            _application.OnCachePackageComplete(packageComplete);
            return status == 0 && (IsCancel(complete.Result) || IsCancel(packageComplete.Result)) ? UserExit : status;
        }

        private int Execute(BundlePackage package, int overallPercentage, bool removing)
        {
            var begin = new ExecutePackageBeginEventArgs(package.Id);
            _application.OnExecutePackageBegin(begin);
            var status = IsCancel(begin.Result) ? UserExit : 0;

            if (status == 0 && FilesInUse.TryGetValue(package.Id, out var files) && files.Count > 0)
            {
                var filesInUse = new ExecuteFilesInUseEventArgs(files);
                _application.OnExecuteFilesInUse(filesInUse);
                status = IsCancel(filesInUse.Result) ? UserExit : 0;
            }

            if (status == 0)
            {
                var executeProgress = new ExecuteProgressEventArgs(overallPercentage);
                var progress = new ProgressEventArgs();
                _application.OnExecuteProgress(executeProgress);
                _application.OnProgress(progress);
                status = IsCancel(executeProgress.Result) || IsCancel(progress.Result) ? UserExit : 0;
            }

            if (status == 0 && PackageResults.TryGetValue(package.Id, out var result) && result < 0)
            {
                var error = new ErrorEventArgs(result & 0xFFFF, MessageBoxIconErrorOk, new List<string>());
                _application.OnError(error);
                status = IsCancel(error.Result) ? UserExit : result;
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

            _application.OnExecutePackageComplete(new ExecutePackageCompleteEventArgs(package.Id, status));
            return status;
        }

        private static bool IsCancel(Result result)
        {
            return result == Result.Cancel || result == Result.Abort;
        }

        private PackageState StateOf(BundlePackage package)
        {
            return PackageStates.TryGetValue(package.Id, out var state) ? state : PackageState.Absent;
        }

        private FeatureState FeatureStateOf(BundlePackage package, string feature)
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
