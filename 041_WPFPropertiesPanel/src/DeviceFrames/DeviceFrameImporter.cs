/*
 * Imports device frames into the downloaded device frame folder and reports each outcome through
 * the ImportFinished event. Zip archives are screened for zip slip entries and then extracted,
 * whether the user picks them through ImportDeviceFrames or the asset download mediator delivers
 * them. CopyDeviceFrameFiles copies plain files instead and asks for no result message. RunImport
 * is the shared core: it makes sure the target folder exists, runs the given action, and maps
 * IOException and other exceptions to distinct failure results. For asset store downloads,
 * ImportComplete or Failed is reported back to the mediator after the event fires.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SystemInterface.IO.Compression;
using Downloads;
using InteropDependencies.ApplicationInfo;
using SystemInterface.IO;
using WPFCommonFiles.DownloadAssets;
using WPFCommonFiles.Zip;
using WPFElementsRes.Properties;

namespace WPFPropertiesPanel.DeviceFrames
{
    public class DeviceFrameImporter : IDeviceFrameImporter
    {
        public event EventHandler<ImportFinishedEventArgs> ImportFinished;

        public DeviceFrameImporter(IZipSlipChecker zipSlipChecker, IProgramInfoGate programInfoGate,
            IDirectory directory, IFile file, IZipFile zipFile,
            IAssetServiceDownloadMediator assetServiceDownloadMediator)
        {
            _zipSlipChecker = zipSlipChecker ?? throw new ArgumentNullException(nameof(zipSlipChecker));
            _programInfoGate = programInfoGate ?? throw new ArgumentNullException(nameof(programInfoGate));
            _directory = directory ?? throw new ArgumentNullException(nameof(directory));
            _file = file ?? throw new ArgumentNullException(nameof(file));
            _zipFile = zipFile ?? throw new ArgumentNullException(nameof(zipFile));
            _assetServiceDownloadMediator = assetServiceDownloadMediator ?? throw new ArgumentNullException(nameof(assetServiceDownloadMediator));
            // From construction on, each device frame download raised by the mediator is imported
            // by the handler below.
            _assetServiceDownloadMediator.DeviceFrameDownloaded += _assetServiceDownloadMediator_DeviceFrameDownloaded;
        }

        /// <summary>
        /// Imports the single downloaded archive and raises ImportFinished. Only afterwards does it
        /// tell the mediator the final status, so subscribers see the result first.
        /// </summary>
        private void _assetServiceDownloadMediator_DeviceFrameDownloaded(object sender, AssetStoreDownloadBaseEventArgs assetStoreDownloadBaseEventArgs)
        {
            var finishedEventArgs = BuildEventArgsFromImport(new[] { assetStoreDownloadBaseEventArgs.DownloadFileName });
            finishedEventArgs.FromAssetStore = true;
            finishedEventArgs.ShowImportResultMessage = true;
            ImportFinished?.Invoke(this, finishedEventArgs);

            // A zip slip rejection, an already-imported IOException and any other caught exception
            // all give Success false and therefore Failed.
            var importStatus = finishedEventArgs.Success ? DownloadStatus.ImportComplete : DownloadStatus.Failed;
            _assetServiceDownloadMediator.ImportFinished(assetStoreDownloadBaseEventArgs.Guid, importStatus,assetStoreDownloadBaseEventArgs.DownloadFileName);
        }

        public void ImportDeviceFrames(IEnumerable<string> deviceFrames)
        {
            var finishedEventArgs = BuildEventArgsFromImport(deviceFrames);
            finishedEventArgs.FromAssetStore = false;
            finishedEventArgs.ShowImportResultMessage = true;

            ImportFinished?.Invoke(this, finishedEventArgs);
        }

        /// <summary>
        /// Copies files into the downloaded device frame folder. A file is skipped if its name
        /// already exists in the default device frame folder or in the destination. Unlike archive
        /// imports, no zip slip check runs and no result message is requested.
        /// </summary>
        public void CopyDeviceFrameFiles(IEnumerable<string> deviceFrameFiles)
        {
            Action<IEnumerable<string>, string> copyFileAction = (files, destination) =>
            {
                foreach (var file in files)
                {
                    var combinedFilePath = Path.Combine(destination, Path.GetFileName(file));
                    // Skipping existing destination files means Copy is never asked to overwrite
                    // one.
                    if (!_file.Exists(combinedFilePath))
                    {
                        _file.Copy(file, Path.Combine(destination, Path.GetFileName(file)));
                    }
                }
            };

            var defaultDeviceFrameFolder = _programInfoGate.GetDeviceFrameFolder();

            // The Where is lazy, so its existence checks run once when RunImport builds the
            // message and again when the copy action enumerates. Example: for a.mp4 and b.mp4 with
            // a.mp4 already in the default folder, only b.mp4 is copied and named in the message.
            var deviceFrameFilesToCopy = deviceFrameFiles.Where(dff =>
                !_file.Exists(Path.Combine(defaultDeviceFrameFolder, Path.GetFileName(dff))));
            var importFinishedEventArgs = RunImport(copyFileAction, deviceFrameFilesToCopy);

            importFinishedEventArgs.FromAssetStore = false;
            importFinishedEventArgs.ShowImportResultMessage = false;

            ImportFinished?.Invoke(this, importFinishedEventArgs);
        }

        /// <summary>
        /// Rejects the whole batch if any archive contains a zip slip entry, and the message names
        /// only the offending archives. Otherwise every archive is extracted into the downloaded
        /// device frame folder through RunImport.
        /// </summary>
        private ImportFinishedEventArgs BuildEventArgsFromImport(IEnumerable<string> deviceFrames)
        {
            var badZipFiles = _zipSlipChecker.ZipFilesContainingZipSlip(deviceFrames);
            if (badZipFiles.Any())
            {
                // The format takes a product name and the newline-separated list of offending
                // archives.
                string zipSlipMessage = string.Format(Resources.IDS_DeviceFrame_ZipSlip_Detected, "Selnozo Editor", BuildDeviceFramesString(badZipFiles));
                return new ImportFinishedEventArgs
                {
                    Success = false,
                    Error = true,
                    Message = zipSlipMessage
                };
            }

            Action<IEnumerable<string>, string> extractFileAction = (files, destination) =>
            {
                foreach (var file in files)
                {
                    // Archives are extracted in order. A failure partway through leaves earlier
                    // extractions in place and is turned into a failure result by RunImport.
                    _zipFile.ExtractToDirectory(file, destination);
                }
            };

            return RunImport(extractFileAction, deviceFrames);
        }

        private ImportFinishedEventArgs RunImport(Action<IEnumerable<string>, string> importAction, IEnumerable<string> deviceFrames)
        {
            // The list is built before the try, so both failure messages and the success message
            // can name the same files.
            var importedDeviceFrameString = BuildDeviceFramesString(deviceFrames);

            try
            {
                var deviceFrameDirectory = _programInfoGate.GetDownloadedDeviceFrameFolder();

                if (!_directory.Exists(deviceFrameDirectory))
                {
                    _directory.CreateDirectory(deviceFrameDirectory);
                }

                importAction(deviceFrames, deviceFrameDirectory);
            }
            catch (IOException)
            {
                // IOException is reported as already imported with Error false, unlike the generic
                // failure below. Because this catch comes first, it also takes IOException
                // subclasses.
                var message = string.Format(Resources.IDS_Device_Frame_Already_Imported, importedDeviceFrameString);
                return new ImportFinishedEventArgs
                {
                    Success = false,
                    Error = false,
                    Message = message
                };
            }
            catch (Exception)
            {
                // Any other exception counts as a real error, with Error true.
                var message = string.Format(Resources.IDS_Device_Frames_Unable_To_Import, importedDeviceFrameString);
                return new ImportFinishedEventArgs
                {
                    Success = false,
                    Error = true,
                    Message = message
                };
            }

            var importSuccessMessage = string.Format(Resources.IDS_Device_Frames_Successfully_Imported, importedDeviceFrameString);
            return new ImportFinishedEventArgs
            {
                Success = true,
                Error = false,
                Message = importSuccessMessage
            };
        }

        /// <summary>
        /// Starts with a newline and ends each entry with one. So a and b give NewLine + a +
        /// NewLine + b + NewLine, and an empty input gives a single newline.
        /// </summary>
        private string BuildDeviceFramesString(IEnumerable<string> deviceFrames)
        {
            var deviceFramesString = Environment.NewLine;
            foreach (var deviceFrame in deviceFrames)
            {
                deviceFramesString += deviceFrame;
                deviceFramesString += Environment.NewLine;
            }

            return deviceFramesString;
        }

        private readonly IZipSlipChecker _zipSlipChecker;
        private readonly IProgramInfoGate _programInfoGate;
        private readonly IDirectory _directory;
        private readonly IFile _file;
        private readonly IZipFile _zipFile;
        private readonly IAssetServiceDownloadMediator _assetServiceDownloadMediator;
    }
}
