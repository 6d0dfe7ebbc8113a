/*
 * Builds a package file asynchronously. Content is staged in a fresh temporary directory, and a
 * progress worker then zips that directory into the target file. Each content adds its own work
 * items to the shared worker, and the zip step is added after all of them. The outcome is reported
 * through the two events, and the temporary directory is deleted whether the work succeeds, fails
 * or is canceled.
 */
using SharedManagedTypes.Zip;
using SystemInterface.IO;
using WPFElementsRes.Properties;
using WPFCommonFiles.FileAccessor;
using WPFCommonFiles.Storage;
using WPFCommonFiles.Workers;
using SystemWrapper.IO;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace WPFCamtasia.Packaging
{
    public class PackageExporter : IPackageExporter
    {
        private readonly IFileZipper _fileZipper;
        private readonly IFile _file;
        private readonly ITempDirectoryStorageManager _tempDirectoryStorageManager;
        private readonly IFileAccessor<PackageData> _fileAccessor;
        private readonly IProgressAsynchronousWorkerFactory _progressAsynchronousWorkerFactory;
        public PackageExporter(IFile file, ITempDirectoryStorageManager tempDirectoryStorageManager, IFileAccessor<PackageData> fileAccessor, IFileZipper fileZipper, IProgressAsynchronousWorkerFactory progressAsynchronousWorkerFactory)
        {
            _file = file ?? throw new System.ArgumentNullException(nameof(file));
            _tempDirectoryStorageManager = tempDirectoryStorageManager ?? throw new System.ArgumentNullException(nameof(tempDirectoryStorageManager));
            _fileAccessor = fileAccessor ?? throw new System.ArgumentNullException(nameof(fileAccessor));
            _fileZipper = fileZipper ?? throw new System.ArgumentNullException(nameof(fileZipper));
            _progressAsynchronousWorkerFactory = progressAsynchronousWorkerFactory ?? throw new System.ArgumentNullException(nameof(progressAsynchronousWorkerFactory));
        }

        public void Export(string fileName, IEnumerable<IPackageExportContent> contents)
        {
            // Any existing file at the target path is removed before work starts, so that file is
            // gone even if the new export later fails.
            if (_file.Exists(fileName))
            {
                _file.Delete(fileName);
            }
            string tempDirectory = _tempDirectoryStorageManager.CreateDirectory();
            // Every package gets a packageInfo.json written from a default PackageData, even when
            // contents is empty.
            _fileAccessor.Write(new PackageData(), Path.Combine(tempDirectory, "packageInfo.json"));

            var worker = _progressAsynchronousWorkerFactory.Create();
            // A cancellation raises neither public event; it only triggers the directory cleanup
            // below.
            worker.WorkFailed += (_, __) => PackageExportFailed?.Invoke(this, new PackageExportCompletedEventArgs(fileName));
            worker.WorkSucceeded += (_, __) => PackageExportSucceeded?.Invoke(this, new PackageExportCompletedEventArgs(fileName));
            worker.WorkFailed += (_, __) => _tempDirectoryStorageManager.DeleteDirectory(tempDirectory);
            worker.WorkSucceeded += (_, __) => _tempDirectoryStorageManager.DeleteDirectory(tempDirectory);
            worker.WorkCanceled += (_, __) => _tempDirectoryStorageManager.DeleteDirectory(tempDirectory);
            foreach (var content in contents)
            {
                // Every content receives the same directory and worker, so its files land where
                // the zip step reads them.
                content.AddPackageExportWorkForContent(tempDirectory, worker);
            }
            // The zip reads the temporary directory and reports through the worker's progress, so
            // it is added after the content work that fills that directory.
            Func<Task> zipTask = () => _fileZipper.CreateFromDirectoryAsync(new DirectoryInfoWrap(tempDirectory), fileName, worker.Progress);
            worker.AddWork(zipTask, Resources.IDS_Packaging_Your_Content);

            // The returned work is not awaited; the temporary folder is removed once the work finishes.
            worker.DoWorkAsync(Resources.IDS_Export_Package, false, false, false);
        }

        public event EventHandler<PackageExportCompletedEventArgs> PackageExportSucceeded;
        public event EventHandler<PackageExportCompletedEventArgs> PackageExportFailed;
    }
}
