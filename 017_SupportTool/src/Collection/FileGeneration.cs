/*
 * Runs an external program once, at construction, to write an output file at a given path. Any
 * earlier file at that path is deleted first so an old output is never picked up. The constructor
 * blocks until the program exits and throws when the exit code isn't zero.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace SupportTool.Collection
{
    class FileGeneration
    {
        private readonly string _exeName;
        private readonly string _option;
        private readonly string _path;

        public FileGeneration(string exeName, string option, string path)
        {
            _exeName = exeName;
            _option = option;
            _path = path;

            if (File.Exists(_path))
            {
                File.Delete(_path);
            }

            GenerateFile();
        }

        public string GetPath()
        {
            return _path;
        }

        private void GenerateFile()
        {
            ProcessStartInfo startInfo = new ProcessStartInfo
            {
                FileName = _exeName,
                Arguments = _option + " \"" + _path + "\""
            };

            using (Process process = Process.Start(startInfo))
            {
                process?.WaitForExit();
                // If Process.Start returned null, ExitCode reads as null, which also counts as
                // failure here.
                if (process?.ExitCode != 0)
                {
                    throw new Exception(string.Format("{0} failed with exit code {1}", _exeName, process?.ExitCode));
                }
            }
        }
    }
}
