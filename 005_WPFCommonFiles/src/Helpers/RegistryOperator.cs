using System.Diagnostics;
using System.Text;
using NeverTranslateNS;

namespace WPFCommonFiles.Helpers
{
    /// <summary>
    /// Provides export of registry keys.
    /// </summary>
    public static class RegistryOperator
    {
        private const string REG_EXE = @"reg.exe";

        /// <summary>
        /// Provides the backup of the given registry path. If the given key contains any 
        /// sub-keys or values, this function also export complete branch.
        /// </summary>
        /// <param name="registryPath">Registry key to export</param>
        /// <param name="filePath">File path where exported registry file needs to save</param>
        /// <returns>The exit code of reg.exe; 0 if operation is success.</returns>
        public static int Export(string registryPath, string filePath)
        {
            // Disposing the process releases its handle once the exit code has been read.
            using (var process = new Process())
            {
                process.StartInfo.FileName = REG_EXE;

                // arguments
                process.StartInfo.UseShellExecute = false;
                // Output is redirected but never read; if reg.exe filled the pipe buffer,
                // WaitForExit would not return.
                process.StartInfo.RedirectStandardOutput = true;
                process.StartInfo.RedirectStandardError = true;
                process.StartInfo.CreateNoWindow = true;
                // The /y switch overwrites an existing file without prompting, which matters
                // because the process runs hidden and has no input.
                process.StartInfo.Arguments = NeverTranslateClass.NeverTranslate("export ") + QuoteArgument(registryPath) + NeverTranslateClass.NeverTranslate(" ") + QuoteArgument(filePath) + NeverTranslateClass.NeverTranslate(" /y");

                // start process
                process.Start();

                // wait
                process.WaitForExit();

                return process.ExitCode;
            }
        }

        /// <summary>
        /// Wraps a value in quotes using the Windows command-line escaping rules. A null value
        /// gives an empty quoted argument.
        /// </summary>
        private static string QuoteArgument(string value)
        {
            var builder = new StringBuilder("\"");
            var backslashes = 0;
            // Backslashes are only counted here; how many to write depends on the next character.
            foreach (var c in value ?? string.Empty)
            {
                if (c == '\\')
                {
                    backslashes++;
                    continue;
                }

                // Backslashes count as literal unless they come before a quote. Before a quote
                // each one is doubled and one more escapes the quote, so a\" becomes a\\\".
                builder.Append('\\', c == '"' ? backslashes * 2 + 1 : backslashes);
                builder.Append(c);
                backslashes = 0;
            }

            // Trailing backslashes are doubled so the closing quote is not escaped, so C:\dir\
            // becomes "C:\dir\\".
            builder.Append('\\', backslashes * 2);
            return builder.Append('"').ToString();
        }
    }
}
