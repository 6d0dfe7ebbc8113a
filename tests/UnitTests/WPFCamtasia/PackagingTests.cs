/*
 * Covers the packaging flows: importing packaged presets into the user preset root, and exporting
 * chosen content into a .campackage zip. Containers come from EditorComposition over random temp
 * data folders, with recorders registered for the WPF-bound parts: window owners, the progress
 * dialog and the worker factory that wraps it. Export is checked both with a dialog that runs the
 * work inline, so the archive can be read at once, and with one that runs it after Export has
 * returned, where the test waits on the success or failure event before opening the file.
 * Conflicts are decided by a resolver that counts prompts and returns a fixed answer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using Editor;
using SystemInterface.IO;
using UnitTests.Recorder;
using WPFCamtasia.Favorites;
using WPFCamtasia.Initialization;
using WPFCamtasia.Packaging;
using WPFCamtasia.Presets;
using WPFCommonFiles;
using WPFCommonFiles.CustomControls;
using WPFCommonFiles.Dialogs;
using WPFCommonFiles.WindowWrappers;
using WPFCommonFiles.Workers;
using Xunit;

namespace UnitTests.WPFCamtasia
{
    public class PackagingTests
    {
        /// <summary>
        /// Counts prompts and gives a fixed answer; Replace defaults to false, so an unset instance
        /// declines.
        /// </summary>
        private class ConflictAnswer : IImportConflictResolver
        {
            public bool Replace;
            public int Prompts;

            public bool PromptForReplacingContent(string content, IWindowOwnerResolver windowOwnerResolver)
            {
                Prompts++;
                return Replace;
            }
        }

        /// <summary>
        /// Keeps only the last value reported, so a finished import should leave 1.
        /// </summary>
        private class LastReport : IProgress<double>
        {
            public double Value;

            public void Report(double value) => Value = value;
        }

        // The main window that owns the prompt is WPF's; the importer only hands it on.
        private class NoWindowOwners : IWindowOwnerResolverProvider
        {
            /// <summary>
            /// Both owners are null, which the importer only passes on to the resolver.
            /// </summary>
            public IWindowOwnerResolver GetThemeWindowOwnerResolver() => null;

            public IWindowOwnerResolver GetMainWindowResolver() => null;
        }

        /// <summary>
        /// Builds a package folder that mirrors the preset root layout, with one preset at
        /// Callouts/User/Red.preset, and returns the importer, the root it should copy into and the
        /// package path.
        /// </summary>
        private static (IPresetImporter importer, string presetsRoot, string package) Setup()
        {
            var dataFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            var engine = new EditorEngine(dataFolder);
            var container = EditorComposition.CreateContainer(engine.Gates);
            container.RegisterInstance<IWindowOwnerResolverProvider>(new NoWindowOwners());
            var importer = container.Resolve<IPresetImporter>();
            var package = Path.Combine(dataFolder, "package", "Presets");
            Directory.CreateDirectory(Path.Combine(package, "Callouts", "User"));
            File.WriteAllText(Path.Combine(package, "Callouts", "User", "Red.preset"), "red");
            return (importer, engine.ProgramInfoGate.GetPresetsRootFolderPath(), package);
        }

        [Fact]
        public void PackagedPresetsAreCopiedIntoTheUserPresetRoot()
        {
            var (importer, presetsRoot, package) = Setup();
            var progress = new LastReport();

            // Blocks on the import; into an empty root it succeeds without needing a prompt.
            Assert.True(importer.ImportAsync(package, new ConflictAnswer(), progress).Result);

            Assert.Equal("red", File.ReadAllText(Path.Combine(presetsRoot, "Callouts", "User", "Red.preset")));
            // The final progress report is 1.
            Assert.Equal(1, progress.Value);
        }

        [Fact]
        public void ExistingUserPresetsAreKeptUnlessTheUserAgreesToReplaceThem()
        {
            var (importer, presetsRoot, package) = Setup();
            // The first import fills the empty root, so the next imports meet a conflict.
            importer.ImportAsync(package, new ConflictAnswer(), new Progress<double>()).Wait();
            var copied = Path.Combine(presetsRoot, "Callouts", "User", "Red.preset");
            // The copied preset is changed to "mine" so an overwrite can be seen.
            File.WriteAllText(copied, "mine");

            var declined = new ConflictAnswer { Replace = false };
            // Declining makes the import return false after exactly one prompt and leaves the file
            // alone.
            Assert.False(importer.ImportAsync(package, declined, new Progress<double>()).Result);
            Assert.Equal(1, declined.Prompts);
            Assert.Equal("mine", File.ReadAllText(copied));

            // Agreeing replaces "mine" with the packaged "red".
            Assert.True(importer.ImportAsync(package, new ConflictAnswer { Replace = true }, new Progress<double>()).Result);
            Assert.Equal("red", File.ReadAllText(copied));
        }

        [Fact]
        public void AnExportedPackageHoldsTheChosenContentsInTheFolderThePackageDialogKeeps()
        {
            var dataFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            var container = EditorComposition.CreateContainer(new EditorEngine(dataFolder).Gates);
            // The progress dialog is WPF's: this one runs the work at once.
            var (dialog, dialogCalls) = CallRecorder.Create<ICamtasiaProgressDialog>();
            // The third argument is the list of work items; each is run to completion before
            // Success is returned, so the archive is complete when Export returns.
            dialogCalls.Answers[nameof(ICamtasiaProgressDialog.DoWorkWithProgressAsync)] = args =>
            {
                ((IEnumerable<TaskAndDescription>)args[2]).ToList().ForEach(w => w.TaskFunc().GetAwaiter().GetResult());
                return Task.FromResult(ProgressDialogResult.Success);
            };
            var (workers, workerCalls) = CallRecorder.Create<IProgressAsynchronousWorkerFactory>();
            // Each worker wraps the recording dialog, so all export work goes through the answer
            // above.
            workerCalls.Answers[nameof(IProgressAsynchronousWorkerFactory.Create)] = _ => new AsynchronousWorkerWithProgress(dialog);
            container.RegisterInstance(workers);
            var favorites = container.Resolve<IFavoritesPathProvider>();
            Directory.CreateDirectory(Path.GetDirectoryName(favorites.FilePath));
            // A minimal favorites file gives the content something to pack.
            File.WriteAllText(favorites.FilePath, "{}");
            // PackageExportViewModel, its dialog and content provider take WPF types (the save dialog, the editor
            // interop): the content, the folder and the export they hand on are driven here.
            var content = new FavoritesPackageExportContent(favorites, container.Resolve<IDirectory>(), container.Resolve<IFile>());
            // The content data is generated before either export, since the selection below is
            // made on it.
            content.GeneratePackageContentData();
            var exporter = container.Resolve<IPackageExporter>();
            // The package dialog (WPF) keeps the folder the user saves to and offers it the next time.
            var folder = Directory.CreateDirectory(Path.Combine(dataFolder, "Packages")).FullName;
            // Setting the most recent folder and reading it back is how the package path here is
            // chosen.
            container.Resolve<SetMRUPackageFolderFunction>()(folder);
            var package = Path.Combine(container.Resolve<GetMRUPackageFolderFunction>()(), "Mine.campackage");
            // Names are sorted so the assertions ignore the order in the archive.
            string[] Entries()
            {
                using var archive = ZipFile.OpenRead(package);
                return archive.Entries.Select(e => e.FullName).OrderBy(n => n).ToArray();
            }

            // With nothing selected, the package holds only its info file.
            exporter.Export(package, new[] { content });
            Assert.Equal(new[] { "packageInfo.json" }, Entries());

            // Selecting all content adds the favorites file under Favorites/.
            content.AvailablePackageContentViewModel.AllContentSelected = true;
            exporter.Export(package, new[] { content });
            Assert.Equal(new[] { "Favorites/Favorites.json", "packageInfo.json" }, Entries());
        }

        [Fact]
        public async Task AnExportWhoseDialogRunsTheWorkLaterStillPacksTheInfoFile()
        {
            var dataFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            var container = EditorComposition.CreateContainer(new EditorEngine(dataFolder).Gates);
            // As the real progress dialog does, the work runs after Export has returned.
            async Task<ProgressDialogResult> RunLater(IEnumerable<TaskAndDescription> work)
            {
                // Yielding first makes DoWorkWithProgressAsync return before any work runs.
                await Task.Yield();
                foreach (var w in work)
                {
                    await w.TaskFunc();
                }
                return ProgressDialogResult.Success;
            }
            var (dialog, dialogCalls) = CallRecorder.Create<ICamtasiaProgressDialog>();
            dialogCalls.Answers[nameof(ICamtasiaProgressDialog.DoWorkWithProgressAsync)] = args => RunLater((IEnumerable<TaskAndDescription>)args[2]);
            var (workers, workerCalls) = CallRecorder.Create<IProgressAsynchronousWorkerFactory>();
            workerCalls.Answers[nameof(IProgressAsynchronousWorkerFactory.Create)] = _ => new AsynchronousWorkerWithProgress(dialog);
            container.RegisterInstance(workers);
            var exporter = container.Resolve<IPackageExporter>();
            // Continuations run asynchronously, so the awaiting test does not resume inside the
            // exporter's event raise.
            var done = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            // Either event completes the task: true on success, false on failure.
            exporter.PackageExportSucceeded += (_, __) => done.TrySetResult(true);
            exporter.PackageExportFailed += (_, __) => done.TrySetResult(false);
            var package = Path.Combine(Directory.CreateDirectory(dataFolder).FullName, "Mine.campackage");

            // Export returns before the work has run, so the archive cannot be read yet.
            exporter.Export(package, Array.Empty<IPackageExportContent>());

            // Waits at most 30 seconds for the outcome, which must be success.
            Assert.True(await done.Task.WaitAsync(TimeSpan.FromSeconds(30)));
            using var archive = ZipFile.OpenRead(package);
            Assert.Equal(new[] { "packageInfo.json" }, archive.Entries.Select(e => e.FullName));
        }
    }
}
