/*
 * Carries out one collection run, keeping the workspace folder, the zip path and a FileCollector
 * between calls. CreateTempWorkspace must run before CollectFiles, which uses the collector.
 * ZipWorkspace must run before SendFiles, which needs the archive. CleanUp removes whatever of
 * both still exists.
 */
using System;
using System.IO;
using SupportTool.Collection;

namespace SupportTool.Main
{
    class Manager : IManager
    {
        private string _workspace;
        private string _zipFile;
        private FileCollector _fc;

        public void CreateTempWorkspace()
        {
            // A fresh GUID gives each run its own folder, e.g. %TEMP%\TSC_<guid>.
            string candidateWorkspace = Path.Combine(Path.GetTempPath(), $"TSC_{Guid.NewGuid()}");
            Directory.CreateDirectory(candidateWorkspace);
            // An empty workspace makes every later FileCollector call a no-op and makes
            // ZipWorkspace return early.
            _workspace = Directory.Exists(candidateWorkspace) ? candidateWorkspace : string.Empty;
            _fc = new FileCollector(_workspace);
        }

        public void CollectFiles()
        {
            string[] staticFilePaths = new[] { Properties.Product.Default?.FeaturePath, Properties.Product.Default?.RegInfoPath };
            _fc.CopyStaticFilesIntoCollection(staticFilePaths);

            // Each generator runs synchronously and throws on a non-zero exit, which ends the
            // whole run; its output is moved out of temp rather than copied.
            FileGeneration dxDiagFile = new FileGeneration("DxDiag.exe", "/t", Path.Combine(Path.GetTempPath(), "DxDiag.txt"));
            _fc.MoveFileIntoCollection(dxDiagFile.GetPath());

            FileGeneration msInfoFile = new FileGeneration("MSInfo32.exe", "/nfo", Path.Combine(Path.GetTempPath(), "MSInfo32.nfo"));
            _fc.MoveFileIntoCollection(msInfoFile.GetPath());

            // An empty path from either lookup fails File.Exists, so nothing is added.
            _fc.MoveFileIntoCollection(ProductDiag.GetLatestPath(Properties.Product.Default?.ProductDiag));
            _fc.CopyFileIntoCollection(CrashDump.GetLatestPath(Properties.Product.Default?.CrashDumpPath));

            var customPaths = ConfigFileHelper.GetCustomPaths();

            // A custom path may name a folder, copied without subfolders, or a single file;
            // anything else is skipped.
            foreach (var candidateCustomPath in customPaths)
            {
                string expandedPath = Environment.ExpandEnvironmentVariables(candidateCustomPath);

                if (Directory.Exists(expandedPath))
                {
                    _fc.CopyDirectoryIntoCollectionNoSubdirectories(expandedPath);
                }
                else if (File.Exists(expandedPath))
                {
                    _fc.CopyFileIntoCollection(expandedPath);
                }
            }

            CollectLicensingFiles();
        }

        public void CollectLicensingFiles()
        {
            var cachePaths = ConfigFileHelper.GetLicenseCachePaths();
            foreach (var path in cachePaths)
            {
                _fc.CopyDirectoryIntoCollectionNoSubdirectories(path);
            }
        }

        public void ZipWorkspace()
        {
            if (!Directory.Exists(_workspace))
            {
                return;
            }

            // The archive name is fixed, so an older zip left in temp is replaced.
            _zipFile = Path.Combine(Path.GetTempPath(), "ObsaDexSupport.zip");
            Zip.CompressDirectory(_workspace, _zipFile);
        }

        public SendResult SendFiles(ISender sender)
        {
            // _zipFile stays null when ZipWorkspace returned early, and File.Exists(null) is
            // false, so the send fails.
            if (!File.Exists(_zipFile) || sender == null)
            {
                return SendResult.Fail;            
            }

            return sender.SendFiles(_zipFile);
        }        

        public void CleanUp()
        {
            if (Directory.Exists(_workspace))
            {
                Directory.Delete(_workspace, true);
            }

            // When SendToDesktop has moved the zip, it no longer exists here, so this removes only
            // an archive left behind.
            if (File.Exists(_zipFile))
            {
                File.Delete(_zipFile);
            }
        }
    }
}
