/*
 * Turns a raw argument array into a CommandLineArgs in two passes. Parse walks the tokens into a
 * private RawArgs record of flags and values. BuildCommadLineArgs then decides between file name
 * and protocol and picks a single CommandLineAction from the flags by a fixed priority. The
 * registry is used only for the protocol test, so the static helpers ParseServerEnvironment and
 * HasFlag work without an instance. Flags may start with '-', '/' or a quote and are matched
 * ignoring case.
 */
using InteropDependencies.DevStageLive;
using NeverTranslateNS;
using System;
using System.Linq;
using WPFCamtasia.Initialization;
using WPFCommonFiles.CommandLine;
using WPFCommonFiles.Protocol.ProtocolHandlers;

namespace WPFCamtasia.CommandLine
{
    public class CommandLineParser
    {
        public const string RunLuaScriptCommand = "run-lua";
        public const string SaveCommand = "save";

        /// <summary>
        /// Holds everything Parse reads from the tokens before any interpretation. String fields
        /// start empty, so later length checks never meet null.
        /// </summary>
        private class RawArgs
        {
            public string FileNameOrProtocol { get; set; } = string.Empty;
            public bool FromRecorder { get; set; }
            public bool FromPowerPoint { get; set; }
            public bool FromSnagit { get; set; }
            public bool Produce { get; set; }
            public bool ImportToMediaBin { get; set; }
            public bool ImportToBridge { get; set; }
            public bool AddToTimelineIfEmpty { get; set; }
            public bool ExitOnScriptCompletion { get; set; }
            public string ScriptLogFile { get; set; } = string.Empty;
            public string ScriptCommand { get; set; } = string.Empty;
            public string SavePath { get; set; } = string.Empty;
            public bool ShowJobsToBeDoneSurvey { get; set; }
            public bool DevServer { get; set; }
            public bool StageServer { get; set; }
            public bool LiveServer { get; set; }
        }

        private readonly IProtocolHandlerRegistry _protocolHandlerRegistry;

        public CommandLineParser(IProtocolHandlerRegistry protocolHandlerRegistry)
        {
            _protocolHandlerRegistry = protocolHandlerRegistry ?? throw new ArgumentNullException(nameof(protocolHandlerRegistry));
        }

        /// <summary>
        /// Static, so it can be called without a registry. It returns null unless exactly one of
        /// the dev, stage and live flags is present.
        /// </summary>
        public static ServerEnvironment? ParseServerEnvironment(string[] args)
        {
            var rawArgs = Parse(args);

            return DetermineServerEnvironment(rawArgs.DevServer, rawArgs.StageServer, rawArgs.LiveServer);
        }

        /// <summary>
        /// Matches a whole token after stripping leading '-' and '/', ignoring case: "--Save" and
        /// "/SAVE" both match "save", but "-saveas" does not. Quotes are not stripped here, unlike
        /// in Parse.
        /// </summary>
        public static bool HasFlag(string[] args, string flag)
        {
            return args.Any(arg => arg.TrimStart('-', '/').Equals(flag, StringComparison.OrdinalIgnoreCase));
        }

        public CommandLineArgs ParseArgs(string[] args)
        {
            // An empty array yields a default CommandLineArgs without running Parse.
            if (args.Length == 0)
            {
                return new CommandLineArgs();
            }

            var rawArgs = Parse(args);

            return BuildCommadLineArgs(rawArgs);
        }

        private static RawArgs Parse(string[] args)
        {
            // Remembers the last flag that expects a following value. While it is set, later flags
            // are ignored, because the flag branch runs only while it is empty.
            string? previousFlag = string.Empty;
            var rawArgs = new RawArgs();

            // Each token is either a flag, because it began or ended with a marker character, or a
            // bare value. One-letter flags and longer flags are matched by separate lists.
            foreach (var arg in args)
            {
                var isFlag = false;

                var flag = arg;
                // TrimStart removes every leading '-', '/' and quote at once, so the loop body
                // runs once. Note that a quoted token counts as a flag, not as a value.
                while (flag.StartsWith(NeverTranslateClass.NeverTranslate("/")) || flag.StartsWith(NeverTranslateClass.NeverTranslate("-")) || flag.StartsWith(NeverTranslateClass.NeverTranslate("\"")))
                {
                    isFlag = true;
                    flag = flag.TrimStart('-', '/', '"');
                }

                // A trailing quote also marks the token as a flag, so lua="x.lua" given as one
                // token keeps its inner opening quote but loses the closing one.
                while (flag.EndsWith(NeverTranslateClass.NeverTranslate("\"")))
                {
                    isFlag = true;
                    flag = flag.TrimEnd('"');
                }

                if (isFlag)
                {
                    if (previousFlag!.Length == 0)
                    {
                        // One-letter flags are tested in this order. A letter outside the list
                        // falls through and is ignored. The e, b and h flags also record
                        // themselves in previousFlag.
                        if (flag.Length == 1)
                        {
                            if (flag.Contains(NeverTranslateClass.NeverTranslate("p")) || flag.Contains(NeverTranslateClass.NeverTranslate("P")))
                            {
                                rawArgs.FromPowerPoint = true;
                                continue;
                            }
                            
                            if (flag.Contains(NeverTranslateClass.NeverTranslate("r")) || flag.Contains(NeverTranslateClass.NeverTranslate("R")))
                            {
                                rawArgs.FromRecorder = true;
                                continue;
                            }

                            if (flag.Contains(NeverTranslateClass.NeverTranslate("s")) || flag.Contains(NeverTranslateClass.NeverTranslate("S")))
                            {
                                rawArgs.FromSnagit = true;
                                continue;
                            }

                            if (flag.Contains(NeverTranslateClass.NeverTranslate("e")) || flag.Contains(NeverTranslateClass.NeverTranslate("E")))
                            {
                                rawArgs.AddToTimelineIfEmpty = true;
                                previousFlag = NeverTranslateClass.NeverTranslate("e");
                                continue;
                            }

                            if (flag.Contains(NeverTranslateClass.NeverTranslate("b")) || flag.Contains(NeverTranslateClass.NeverTranslate("B")))
                            {
                                rawArgs.ImportToMediaBin = true;
                                previousFlag = NeverTranslateClass.NeverTranslate("b");
                                continue;
                            }

                            if (flag.Contains(NeverTranslateClass.NeverTranslate("i")) || flag.Contains(NeverTranslateClass.NeverTranslate("I")))
                            {
                                rawArgs.ImportToBridge = true;
                                continue;
                            }

                            if (flag.Contains(NeverTranslateClass.NeverTranslate("h")) || flag.Contains(NeverTranslateClass.NeverTranslate("H")))
                            {
                                rawArgs.Produce = true;
                                previousFlag = NeverTranslateClass.NeverTranslate("h");
                                continue;
                            }
                        }
                        else
                        {
                            // Matching uses the lowercased copy, but values are cut from the
                            // original flag, so a log or script path keeps its case.
                            var flagLowerCase = flag.ToLowerInvariant();

                            // The lua-prefix exclusion keeps a script argument such as
                            // lua=produce.lua from turning on Produce. That token falls to the lua
                            // branch below instead.
                            if (flagLowerCase.Contains(NeverTranslateClass.NeverTranslate("produce")) && !flagLowerCase.StartsWith(NeverTranslateClass.NeverTranslate("lua")))
                            {
                                rawArgs.Produce = true;
                                continue;
                            }

                            // Tested before the generic lua prefix below, which would otherwise
                            // take it as a script command.
                            if (flagLowerCase.Contains(NeverTranslateClass.NeverTranslate("luaautoexit")))
                            {
                                rawArgs.ExitOnScriptCompletion = true;
                                continue;
                            }

                            // Takes everything after the first '='. Trace: /lualog="out.txt" is
                            // stripped to lualog="out.txt, cut to "out.txt and trimmed to out.txt.
                            // With no '=', IndexOf gives -1 and the whole flag, lualog included,
                            // becomes the value.
                            if (flagLowerCase.StartsWith(NeverTranslateClass.NeverTranslate("lualog")))
                            {
                                var logFile = flag;
                                var indexOfEqualSign = logFile.IndexOf(NeverTranslateClass.NeverTranslate("="));
                                rawArgs.ScriptLogFile = logFile.Substring(indexOfEqualSign + 1);
                                rawArgs.ScriptLogFile = rawArgs.ScriptLogFile.TrimStart('\"', ' ');
                                rawArgs.ScriptLogFile = rawArgs.ScriptLogFile.TrimEnd('\"', ' ');
                                continue;
                            }

                            // Exact match only, tested before the lua prefix. The script itself
                            // comes from the next bare token.
                            if (flagLowerCase == RunLuaScriptCommand)
                            {
                                // Sets up case of parsing argument in next loop iteration
                                previousFlag = RunLuaScriptCommand;
                                continue;
                            }

                            if (flagLowerCase == SaveCommand)
                            {
                                previousFlag = SaveCommand;
                                continue;
                            }

                            // Catch-all for the remaining lua-prefixed flags, cut at '=' the same
                            // way as lualog: lua=run.lua gives run.lua.
                            if (flagLowerCase.StartsWith(NeverTranslateClass.NeverTranslate("lua")))
                            {
                                var scriptFile = flag;
                                var indexOfEqualSign = scriptFile.IndexOf(NeverTranslateClass.NeverTranslate("="));
                                rawArgs.ScriptCommand = scriptFile.Substring(indexOfEqualSign + 1);
                                rawArgs.ScriptCommand = rawArgs.ScriptCommand.TrimStart('\"', ' ');
                                rawArgs.ScriptCommand = rawArgs.ScriptCommand.TrimEnd('\"', ' ');
                                continue;
                            }

                            // These are prefix tests, so any token starting with tscdev counts.
                            // Giving more than one of the three is turned into null by
                            // DetermineServerEnvironment.
                            if (flagLowerCase.StartsWith(NeverTranslateClass.NeverTranslate("tscdev")))
                            {
                                rawArgs.DevServer = true;
                                continue;
                            }

                            if (flagLowerCase.StartsWith(NeverTranslateClass.NeverTranslate("tscstage")))
                            {
                                rawArgs.StageServer = true;
                                continue;
                            }

                            if (flagLowerCase.StartsWith(NeverTranslateClass.NeverTranslate("tsclive")))
                            {
                                rawArgs.LiveServer = true;
                                continue;
                            }

                            if (flagLowerCase.StartsWith(NeverTranslateClass.NeverTranslate("jtbd")))
                            {
                                rawArgs.ShowJobsToBeDoneSurvey = true;
                                continue;
                            }
                        }
                    }
                }
                else if (!string.IsNullOrWhiteSpace(flag))
                {
                    // The bare value right after run-lua or save fills that field instead of the
                    // file name, and later flags and values are read as usual again.
                    if (previousFlag == RunLuaScriptCommand)
                    {
                        rawArgs.ScriptCommand = flag;
                        previousFlag = string.Empty;
                        continue;
                    }

                    if (previousFlag == SaveCommand)
                    {
                        rawArgs.SavePath = flag;
                        previousFlag = string.Empty;
                        continue;
                    }

                    // Only the first leftover bare value is kept and later ones are dropped: a.mp4
                    // b.mp4 yields a.mp4.
                    if (rawArgs.FileNameOrProtocol.Length == 0)
                    {
                        rawArgs.FileNameOrProtocol = flag;
                    }
                }
            }

            return rawArgs;
        }

        /// <summary>
        /// Returns null both for no server flag and for conflicting ones. Dev plus live counts 2
        /// and gives null rather than either value.
        /// </summary>
        private static ServerEnvironment? DetermineServerEnvironment(bool isDev, bool isStage, bool isLive)
        {
            var totalServerEnvironmentCount = new[] { isDev, isStage, isLive }.Count(b => b);
            if (totalServerEnvironmentCount > 1)
            {
                return null;
            }

            if (isDev)
            {
                return ServerEnvironment.Dev;
            }

            if (isStage)
            {
                return ServerEnvironment.Stage;
            }

            if (isLive)
            {
                return ServerEnvironment.Live;
            }

            return null;
        }

        private CommandLineArgs BuildCommadLineArgs(RawArgs rawArgs)
        {
            var commandLineArgs = new CommandLineArgs();

            // The same token becomes either Protocol or FileName, as the registry decides. With no
            // token, no action is set at all.
            if (!string.IsNullOrEmpty(rawArgs.FileNameOrProtocol))
            {
                if (IsKnownProtocol(rawArgs.FileNameOrProtocol))
                {
                    commandLineArgs.Protocol = rawArgs.FileNameOrProtocol;
                }
                else
                {
                    commandLineArgs.FileName = rawArgs.FileNameOrProtocol;
                }

                // When several flags are set, the priority is p, then r, then h, then e, then b,
                // then i, and s only refines i. Example: -p -h clip.mp4 gives Produce, while -p
                // clip.mp4 gives AddToMediaBinOnly.
                if (rawArgs.FromPowerPoint)
                {
                    commandLineArgs.CommandLineAction = rawArgs.Produce ?
                        CommandLineAction.Produce :
                        CommandLineAction.AddToMediaBinOnly;
                }
                else if (rawArgs.FromRecorder)
                {
                    commandLineArgs.CommandLineAction = CommandLineAction.StartFromRecorder;
                }
                else if (rawArgs.Produce)
                {
                    commandLineArgs.CommandLineAction = CommandLineAction.Produce;
                }
                else if (rawArgs.AddToTimelineIfEmpty)
                {
                    // The e flag maps to the same action as r.
                    commandLineArgs.CommandLineAction = CommandLineAction.StartFromRecorder;
                }
                else if (rawArgs.ImportToMediaBin)
                {
                    commandLineArgs.CommandLineAction = CommandLineAction.AddToMediaBinOnly;
                }
                else if (rawArgs.ImportToBridge)
                {
                    commandLineArgs.CommandLineAction = rawArgs.FromSnagit ? CommandLineAction.ImportToBridgeFromSnagit : CommandLineAction.ImportToBridge;
                }
            }

            // These are copied even with no file name, which lets a script-only command line reach
            // a handler.
            commandLineArgs.ExitOnScriptCompletion = rawArgs.ExitOnScriptCompletion;
            commandLineArgs.ShowJobsToBeDoneSurvey = rawArgs.ShowJobsToBeDoneSurvey;
            commandLineArgs.ScriptLogFile = rawArgs.ScriptLogFile;
            commandLineArgs.ScriptCommand = rawArgs.ScriptCommand;
            commandLineArgs.SavePath = rawArgs.SavePath;

            return commandLineArgs;
        }

        /// <summary>
        /// True if any registered protocol handler reports the string as compatible.
        /// </summary>
        private bool IsKnownProtocol(string possibleProtocol)
        {
            return _protocolHandlerRegistry
                .RegisteredHandlers
                .Any(h => h.IsCompatibleProtocol(possibleProtocol));
        }
    }
}
