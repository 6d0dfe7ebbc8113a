/*
 * Copies or moves files into a workspace folder fixed at construction. Each public method does
 * nothing when its source is missing or the workspace is blank. Per-file failures are printed to
 * the console instead of thrown, so one bad file does not stop a collection run.
 */
using System;
using System.IO;
using System.Linq;

namespace SupportTool.Collection
{
    class FileCollector
    {
        private readonly string _workspace;

        public FileCollector(string workspace)
        {
            _workspace = workspace;
        }

        public void CopyFileIntoCollection(string filePath)
        {
            if (!File.Exists(filePath) || string.IsNullOrWhiteSpace(_workspace))
            {
                return;
            }

            try
            {
                // SanitizePath turns separators and colons into underscores, so the name keeps the
                // whole source path: C:\Logs\app.log becomes C__Logs_app.log, and GetFileName
                // returns all of it. A name already in the workspace makes File.Copy throw, and
                // the message is printed.
                string destFileName = Path.Combine(_workspace, Path.GetFileName(SanitizePath(filePath)));
                File.Copy(filePath, destFileName);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        public void CopyDirectoryIntoCollectionNoSubdirectories(string dirPath)
        {
            dirPath = Environment.ExpandEnvironmentVariables(dirPath);

            if (!Directory.Exists(dirPath) || string.IsNullOrWhiteSpace(_workspace))
            {
                return;
            }

            // Each source folder gets its own subfolder named from its sanitized path, e.g.
            // C:\Logs gives C__Logs; only its top-level files are copied.
            string destDir = Path.Combine(_workspace, SanitizePath(dirPath));
            Directory.CreateDirectory(destDir);         

            foreach (string file in Directory.EnumerateFiles(dirPath))
            { 
                try
                {
                    File.Copy(file, Path.Combine(destDir, Path.GetFileName(file)));
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                }
            }
        }

        private static string SanitizePath(string path)
        {
            return Path.GetInvalidFileNameChars().Aggregate(path, (current, c) => current.Replace(c, '_'));
        }

        public void MoveFileIntoCollection(string filePath)
        {
            if (!File.Exists(filePath) || string.IsNullOrWhiteSpace(_workspace))
            {
                return;
            }

            try
            {
                // Moves rather than copies, so the source is gone afterwards; unlike the copy
                // methods, the destination keeps only the plain file name.
                Directory.Move(filePath, Path.Combine(_workspace, Path.GetFileName(filePath)));
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        public void CopyStaticFilesIntoCollection(params string[] filePaths)
        {
            foreach (string filePath in filePaths)
            {
                if(string.IsNullOrEmpty(filePath)) continue;
                // CopyFileIntoCollection does no expansion itself, so it is done here.
                CopyFileIntoCollection(Environment.ExpandEnvironmentVariables(filePath));
            }   
        }
    }
}
