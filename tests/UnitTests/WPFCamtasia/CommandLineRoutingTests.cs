/*
 * Checks how command-line arguments are parsed into CommandLineArgs and how they are routed to
 * handlers. The parser, built over a protocol handler registry, fills in the protocol, file name,
 * action, script command and exit flag. The handlers are tried in array order, and the first whose
 * CanHandleCommandLine accepts the arguments handles them. The theme and package importers keep
 * the file names they receive. The loader, project importer and libzip mediator are Recorder
 * proxies registered in the composition container, so the handlers resolved from it call them, and
 * each test asserts which collaborator got a call and which got none.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Threading.Tasks;
using Editor;
using Prism.Events;
using Theming.ThemeActions;
using WPFCamtasia.CommandLine;
using WPFCommonFiles.CommandLine;
using WPFCommonFiles.CustomControls;
using WPFCommonFiles.Protocol;
using WPFCommonFiles.Protocol.ProtocolHandlers;
using WPFCamtasia.Initialization;
using WPFCamtasia.Packaging;
using WPFCamtasia.Project;
using WPFCommonFiles.Mediators;
using WPFCommonFiles.Project;
using UnitTests.Timeline;
using Xunit;
using CommandLineParser = WPFCamtasia.CommandLine.CommandLineParser;

namespace UnitTests.WPFCamtasia
{
    public class CommandLineRoutingTests
    {
        /// <summary>
        /// Keeps each file passed to ImportThemeFileAsync and completes at once. The batch and
        /// silent imports throw NotSupportedException, so a handler that took those paths would
        /// fail the test. The events have empty accessors, so subscriptions are dropped.
        /// </summary>
        private sealed class ThemeImporter : IThemeImporter
        {
            public readonly List<string> Imported = new List<string>();
            public event EventHandler<ThemeImportEventArgs> ImportFailed { add { } remove { } }
            public event EventHandler<ThemeImportEventArgs> ImportSucceeded { add { } remove { } }
            public Task ImportThemeFilesAsync(IEnumerable<string> camthemeFiles, IImportConflictResolver importConflictResolver) => throw new NotSupportedException();
            public Task ImportThemeFileAsync(string camthemeFile, IImportConflictResolver importConflictResolver) { Imported.Add(camthemeFile); return Task.CompletedTask; }
            public Task<bool> ImportThemeFileSilentlyAsync(string camthemeFile, IImportConflictResolver importConflictResolver, IProgress<double> progress) => throw new NotSupportedException();
        }

        private sealed class ConflictResolvers : IImportConflictResolverFactory
        {
            /// <summary>
            /// Gives every caller a null resolver, which ThemeImporter never reads.
            /// </summary>
            public IImportConflictResolver Create(bool isPackageImport = false, bool alwaysReplace = false) => null;
        }

        /// <summary>
        /// Keeps each file passed to ImportAsync, and throws if asked to import default packages.
        /// </summary>
        private sealed class PackageImporter : IPackageImporter
        {
            public readonly List<string> Imported = new List<string>();
            public event EventHandler<PackageImportFailedEventArgs> ImportFailed { add { } remove { } }
            public event EventHandler<ImportFinishedEventArgs> ImportFinished { add { } remove { } }
            public Task ImportAsync(string fileName) { Imported.Add(fileName); return Task.CompletedTask; }
            public Task ImportDefaultPackagesAsync(string folder) => throw new NotSupportedException();
        }

        [Fact]
        public void ALaunchedThemeFileIsParsedAndTakenByTheThemeHandlerOnly()
        {
            var themes = new ThemeImporter();
            var packages = new PackageImporter();
            // The package handler comes first, so the assertions also show that it declines a
            // theme file before the theme handler is asked.
            var handlers = new ICommandLineHandler[] { new PackageCommandLineHandler(packages), new ThemeCommandLineHandler(themes, new ConflictResolvers()) };
            // The extension is upper case, so the theme handler's check has to accept "CAMTHEME"
            // for the file to reach it.
            CommandLineArgs args = new CommandLineParser(new NoOpProtocolHandlerRegistry()).ParseArgs(new[] { "C:\\themes\\Ocean.CAMTHEME" });

            // as CommandLineArgHandler.TryHandleCommandLineArgs: the first handler that accepts the arguments handles them
            handlers.First(h => h.CanHandleCommandLine(args)).HandleCommandLine(args);

            Assert.Equal(new[] { "C:\\themes\\Ocean.CAMTHEME" }, themes.Imported);
            Assert.Empty(packages.Imported);
        }

        [Fact]
        public void AKnownLinkBecomesTheProtocolAndFlagsPickTheAction()
        {
            var registry = new NoOpProtocolHandlerRegistry();
            // Registering the logout handler is what lets the parser recognise its redirect URI as
            // a protocol rather than a file.
            registry.RegisteredHandlers.Add(new LogoutProtocolHandler(new EventAggregator()));
            var parser = new CommandLineParser(registry);

            var link = parser.ParseArgs(new[] { LogoutProtocolParameters.FormattedRedirectUri });
            // The "/r" and "/h" flags before the file pick StartFromRecorder, and the file after
            // them is still taken as FileName.
            var recorded = parser.ParseArgs(new[] { "/r", "/h", "take.trec" });
            var none = parser.ParseArgs(Array.Empty<string>());

            Assert.Equal(LogoutProtocolParameters.FormattedRedirectUri, link.Protocol);
            Assert.Equal(string.Empty, link.FileName);
            Assert.Equal(CommandLineAction.StartFromRecorder, recorded.CommandLineAction);
            Assert.Equal("take.trec", recorded.FileName);
            // CommandLineArgs is enumerable, and an empty argument array leaves it with no
            // entries.
            Assert.False(none.Any());
        }

        [Fact]
        public void AScriptFromAFolderNamedProduceIsTakenAsTheScriptAndNothingIsProduced()
        {
            // The path after "/lua=" is taken whole as the script, and a "produce" folder inside
            // that path does not select the Produce action.
            var args = new CommandLineParser(new NoOpProtocolHandlerRegistry()).ParseArgs(new[] { "/lua=C:\\produce\\run.lua", "Demo.tscproj" });

            Assert.Equal("C:\\produce\\run.lua", args.ScriptCommand);
            Assert.NotEqual(CommandLineAction.Produce, args.CommandLineAction);
        }

        [Fact]
        public void AFileAfterRunLuaAndItsScriptIsOpenedAndLaterFlagsStillCount()
        {
            // "/run-lua" takes the next argument as its script, the file after it becomes
            // FileName, and "/luaautoexit" still counts even though it comes after the file.
            var args = new CommandLineParser(new NoOpProtocolHandlerRegistry()).ParseArgs(new[] { "/run-lua", "C:\\scripts\\intro.lua", "Demo.tscproj", "/luaautoexit" });

            Assert.Equal("C:\\scripts\\intro.lua", args.ScriptCommand);
            Assert.Equal("Demo.tscproj", args.FileName);
            Assert.True(args.ExitOnScriptCompletion);
        }

        [Fact]
        public void ProjectAndTemplateFilesGoToTheirHandlersAndAnUnknownExtensionToNone()
        {
            // A fresh engine rooted in a random temporary folder gives each run its own container.
            // The handlers resolved from that container receive the instances registered below.
            var container = EditorComposition.CreateContainer(new EditorEngine(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).Gates);
            // The loader, the importer and the template manager take WPF types, so they are recorded, and the
            // libraries' mediator too, to see that it gets nothing.
            var (loader, loaderCalls) = Recorder<IProjectLoader>.Create();
            var (importer, importerCalls) = Recorder<IProjectImporter>.Create();
            var (libzips, libzipCalls) = Recorder<ILibzipMediator>.Create();
            container.RegisterInstance(loader);
            container.RegisterInstance(importer);
            container.RegisterInstance(libzips);
            // Every member of this launcher answers its return type's default, and this is what
            // leaves the template manager closed for the ImportFileAsTemplate assertion.
            container.RegisterInstance(Recorder<ITemplateManagerLauncher>.Create().Proxy);
            // Registered so that handlers resolved from the container get the factory that creates
            // null resolvers.
            container.RegisterInstance<IImportConflictResolverFactory>(new ConflictResolvers());
            var themes = new ThemeImporter();
            var packages = new PackageImporter();
            // Routing order is project, template, library, package, theme, and the first handler
            // that accepts the arguments wins.
            var handlers = new ICommandLineHandler[]
            {
                container.Resolve<ProjectCommandLineHandler>(), container.Resolve<TemplateCommandLineHandler>(), container.Resolve<LibraryCommandLineHandler>(),
                new PackageCommandLineHandler(packages), new ThemeCommandLineHandler(themes, new ConflictResolvers()),
            };
            var parser = new CommandLineParser(new NoOpProtocolHandlerRegistry());
            // Parses one file, runs the first handler that accepts it, and returns false when no
            // handler did. In that case nothing is called.
            bool Route(string file)
            {
                var args = parser.ParseArgs(new[] { file });
                var handler = handlers.FirstOrDefault(h => h.CanHandleCommandLine(args));
                handler?.HandleCommandLine(args);
                return handler != null;
            }

            // The upper-case extension shows that the project handler matches ".tscproj"
            // regardless of case.
            Assert.True(Route("Demo.TSCPROJ"));
            Assert.True(Route("Intro.tsctemplate"));
            Assert.True(Route("Shared.camtemplate"));
            Assert.False(Route("notes.xyz"));

            // ArgsOf uses Single, so this also requires exactly one OpenProject call. The second
            // argument is the file name without its extension: "Demo.TSCPROJ" gives "Demo".
            Assert.Equal(new object[] { "Demo.TSCPROJ", "Demo" }, loaderCalls.ArgsOf("OpenProject"));
            // A ".tsctemplate" is opened by the loader, while a ".camtemplate" goes to the project
            // importer instead.
            Assert.Equal("Intro.tsctemplate", loaderCalls.ArgsOf("OpenTemplate")[0]);
            // With the template manager closed, the import offers to start a project from the template.
            Assert.Equal(new object[] { "Shared.camtemplate", null, true }, importerCalls.ArgsOf("ImportFileAsTemplate"));
            // No call reached the libzip mediator, so the library handler accepted none of the
            // four files.
            Assert.Empty(libzipCalls.Calls);
            Assert.Empty(themes.Imported);
            Assert.Empty(packages.Imported);
        }
    }
}
