/*
 * Turns an argument array into eight settings: the first plain argument becomes the file name, and
 * arguments with leading or trailing markers are read as switches. Single-letter switches set
 * import or recorder modes or a mode flag. Longer switches set produce, script, script-log and
 * auto-exit options. Once a flag letter is set, later switches are ignored. Any reports whether
 * anything was set, and AssignFrom copies every setting from another parser.
 */
using NeverTranslateNS;

namespace WPFCommonFiles.CommandLine
{
    public class CommandLineParser : ICommandLineParser
    {
        public string FileName { get; set; } = string.Empty;
        public bool PowerPointImport { get; set; }
        public bool Produce { get; set; }
        public bool FromRecorder { get; set; }
        public string Flag { get; set; } = string.Empty;
        public string ScriptCommand { get; set; } = string.Empty;
        public bool ExitOnScriptCompletion { get; set; }
        public string ScriptLogFile { get; set; } = string.Empty;

        public void ParseArgs(string[] args)
        {
            // With no arguments every property keeps its default, so Any returns false.
            if (args.Length == 0)
            {
                return;
            }

            foreach (string item in args)
            {
                bool isSwitch = false;
                // Leading dashes, slashes and quotes are stripped, and trailing quotes too. Any of
                // them marks the item as a switch, so a quoted plain value is also treated as a
                // switch rather than a file name.
                string param = item;

                while ((param.StartsWith(NeverTranslateClass.NeverTranslate("/"))) ||
                    (param.StartsWith(NeverTranslateClass.NeverTranslate("-"))) ||
                    (param.StartsWith(NeverTranslateClass.NeverTranslate("\""))))
                {
                    isSwitch = true;
                    param = param.TrimStart(new char[] { '-', '/', '\"' });
                }

                while (param.EndsWith(NeverTranslateClass.NeverTranslate("\"")))
                {
                    isSwitch = true;
                    param = param.TrimEnd(new[] { '\"' });
                }

                ParseParam(param, isSwitch);
            }
        }

        private void ParseParam(string param, bool isSwitch)
        {
            if (isSwitch)
            {
                // A switch is only considered while Flag is empty. After e, b or h sets Flag,
                // later switches are skipped, and a null Flag blocks all switches.
                if (Flag != null && Flag.Length == 0)
                {
                    // Single-letter switches are matched case-insensitively. Letters other than p,
                    // r, e, b and h are ignored.
                    if (param.Length == 1)
                    {
                        if (param.Contains(NeverTranslateClass.NeverTranslate("p")) || param.Contains(NeverTranslateClass.NeverTranslate("P")))
                        {
                            PowerPointImport = true;
                        }
                        else if (param.Contains(NeverTranslateClass.NeverTranslate("r")) || param.Contains(NeverTranslateClass.NeverTranslate("R")))
                        {
                            FromRecorder = true;
                        }
                        else if (param.Contains(NeverTranslateClass.NeverTranslate("e")) || param.Contains(NeverTranslateClass.NeverTranslate("E")))
                        {
                            Flag = NeverTranslateClass.NeverTranslate("e");   // export
                        }
                        else if (param.Contains(NeverTranslateClass.NeverTranslate("b")) || param.Contains(NeverTranslateClass.NeverTranslate("B")))
                        {
                            Flag = NeverTranslateClass.NeverTranslate("b");   // batch production
                        }
                        else if (param.Contains(NeverTranslateClass.NeverTranslate("h")) || param.Contains(NeverTranslateClass.NeverTranslate("H")))
                        {
                            // The h switch sets both the flag and Produce.
                            Flag = NeverTranslateClass.NeverTranslate("h");
                            Produce = true;
                        }
                    }
                    else
                    {
                        // Any switch containing "produce" sets Produce unless it starts with
                        // "lua", so "luaproduce" falls through to the script branches.
                        if (param.ToLowerInvariant().Contains(NeverTranslateClass.NeverTranslate("produce")) && !param.ToLowerInvariant().StartsWith(NeverTranslateClass.NeverTranslate("lua")))
                        {
                            Produce = true;
                        }
                        else if (param.ToLowerInvariant().Contains(NeverTranslateClass.NeverTranslate("luaautoexit")))
                        {
                            ExitOnScriptCompletion = true;
                        }
                        else if (param.ToLowerInvariant().StartsWith(NeverTranslateClass.NeverTranslate("lualog")))
                        {
                            // This check must come before the plain "lua" prefix check below,
                            // which would also match "lualog". The log path is the text after the
                            // first '=', with quotes and spaces trimmed.
                            var log = param;
                            var iIndex = log.IndexOf(NeverTranslateClass.NeverTranslate("="));
                            // Without an '=', IndexOf returns -1 and Substring(0) keeps the whole
                            // switch text as the path.
                            ScriptLogFile = log.Substring(iIndex + 1);
                            ScriptLogFile = ScriptLogFile.TrimStart(new[] { '\"', ' ' });
                            ScriptLogFile = ScriptLogFile.TrimEnd(new[] { '\"', ' ' });
                        }
                        else if (param.ToLowerInvariant().StartsWith(NeverTranslateClass.NeverTranslate("lua")))
                        {
                            // For the argument /lua="run.lua", ParseArgs leaves lua="run.lua, the
                            // substring after '=' is "run.lua, and trimming removes the quote,
                            // giving run.lua.
                            var lua = param;
                            var iIndex = lua.IndexOf(NeverTranslateClass.NeverTranslate("="));
                            ScriptCommand = lua.Substring(iIndex + 1);
                            //remove any quote characters, etc
                            ScriptCommand = ScriptCommand.TrimStart(new[] { '\"', ' ' });
                            ScriptCommand = ScriptCommand.TrimEnd(new[] { '\"', ' ' });
                        }
                    }
                }
            }
            else
            {
                // Only the first plain argument is kept as the file name; later ones are dropped.
                if (FileName.Length == 0 && param != null)
                {
                    FileName = param;
                }
            }
        }

        /// <summary>
        /// Whitespace-only strings count as unset here.
        /// </summary>
        public bool Any() => PowerPointImport || Produce || FromRecorder || !string.IsNullOrWhiteSpace(FileName)
            || !string.IsNullOrWhiteSpace(Flag) || !string.IsNullOrWhiteSpace(ScriptCommand) || !string.IsNullOrWhiteSpace(ScriptLogFile) || ExitOnScriptCompletion;

        /// <summary>
        /// All eight settings are overwritten, including with empty or null values from rhs.
        /// </summary>
        public void AssignFrom(ICommandLineParser rhs)
        {
            PowerPointImport = rhs.PowerPointImport;
            Produce = rhs.Produce;
            FromRecorder = rhs.FromRecorder;
            FileName = rhs.FileName;
            Flag = rhs.Flag;
            ScriptCommand = rhs.ScriptCommand;
            ExitOnScriptCompletion = rhs.ExitOnScriptCompletion;
            ScriptLogFile = rhs.ScriptLogFile;
        }
    }
}
