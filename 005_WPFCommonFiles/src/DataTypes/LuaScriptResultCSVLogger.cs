/*
 * Appends one CSV row to a log file each time a LuaScriptManager reports that a script has
 * finished. Each row holds a local timestamp, the script, the execution and UI update times in
 * seconds, and the response, each escaped by StringToCSVCell. Nothing is written while LuaLogFile
 * is null or empty. A header line is written first only when the file did not exist before the
 * append.
 */
using System;
using System.Collections.Generic;
using System.Text;
using NeverTranslateNS;

namespace WPFCommonFiles.DataTypes
{
    public class LuaScriptResultCSVLogger
    {
        private String _luaLogFile;
        public LuaScriptResultCSVLogger(LuaScriptManager manager, String luaLogFile)
        {
            // From here on the manager's event holds a reference to this logger.
            manager.ScriptExecutionCompleted += ScriptExecutionCompletedHandler;
            _luaLogFile = luaLogFile;
        }

        public String LuaLogFile
        {
            get { return _luaLogFile; }
            set { _luaLogFile = value; }
        }

        /// <summary>
        /// Line breaks become spaces so every row stays on one line; for example, a"b,c becomes
        /// "a""b,c", and forceQuote wraps a cell even when it has no comma or quote.
        /// </summary>
        private static String StringToCSVCell(String str, bool forceQuote = false)
        {
            string doubleQuote = "\"";
            str = str.Replace("\n", " ");                  // Replace LF with space
            str = str.Replace("\r", " ");                  // Replace CR with space
            bool mustQuote = (str.Contains(",") || str.Contains("\""));
            if (forceQuote || mustQuote)
            {
                var sb = new StringBuilder();
                sb.Append(doubleQuote);
                foreach (var nextChar in str)
                {
                    sb.Append(nextChar);
                    // Each quote is doubled, the usual CSV escape inside a quoted cell.
                    if (nextChar == '\"')
                        sb.Append(doubleQuote);
                }
                sb.Append(doubleQuote);
                return sb.ToString();
            }

            return str;
        }

        private void ScriptExecutionCompletedHandler(object sender, ScriptExecutionCompletedArgs e)
        {
            // The timestamp and the seconds use current-culture formatting, so where the decimal
            // separator is a comma those cells pick up quotes through mustQuote.
            var outputStrings = new List<string>
            {
                StringToCSVCell(DateTime.Now.ToString(), forceQuote: false),
                StringToCSVCell(e.Script, forceQuote: true),
                StringToCSVCell(e.ExecutionTime.TotalSeconds.ToString(), forceQuote: false),
                StringToCSVCell(e.UIUpdateTime.TotalSeconds.ToString(), forceQuote: false),
                StringToCSVCell(e.Response, forceQuote: true),
            };

            if (!string.IsNullOrEmpty(LuaLogFile))
            {
                // Checked before AppendText, which creates the file, so the header goes out only
                // once.
                var newFile = !System.IO.File.Exists(LuaLogFile);

                // The file is opened and closed for every row, so each row is on disk once the
                // handler returns.
                using (var tw = System.IO.File.AppendText(LuaLogFile))
                {
                    if (newFile)
                    {
                        // post a header
                        var headerStrings = new List<string>
                        {
                            NeverTranslateClass.NeverTranslate("Timestamp"),
                            NeverTranslateClass.NeverTranslate("Script"),
                            NeverTranslateClass.NeverTranslate("Execution Time"),
                            NeverTranslateClass.NeverTranslate("UI Update Time"),
                            NeverTranslateClass.NeverTranslate("Lua Response")
                        };

                        tw.WriteLine(String.Join(NeverTranslateClass.NeverTranslate(","), headerStrings));
                    }

                    tw.WriteLine(String.Join(NeverTranslateClass.NeverTranslate(","), outputStrings));
                }
            }
        }
    }
}
