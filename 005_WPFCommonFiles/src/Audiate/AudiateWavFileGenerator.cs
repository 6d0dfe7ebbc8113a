/*
 * Produces a WAV file from a project supplied as JSON. The JSON becomes a ProjectInternal, which
 * the project producer renders into a newly created, uniquely named folder in temporary storage.
 * Callers get back the WAV path and whether rendering was cancelled. An empty path means no file
 * was produced, and after a failed or cancelled render the folder is deleted.
 */
using NeverTranslateNS;
using System;
using System.IO;
using ObsaDex.Luma;
using WPFCommonFiles.Audiate;
using WPFCommonFiles.Production;
using WPFCommonFiles.Storage;

namespace WPFCommonFiles.Audiate
{
    public class AudiateWavFileGenerator : IAudiateWavFileGenerator
    {
        private readonly IAudiateIntegrationLogger _audiateIntegrationLogger;
        private readonly ITempDirectoryStorageManager _tempDirectoryStorageManager;
        private readonly IProjectInternalCreator _projectInternalCreator;
        private readonly IProjectProducer _projectProducer;
        private const string WavExtension = ".wav";

        public AudiateWavFileGenerator(IProjectInternalCreator projectInternalCreator, IProjectProducer projectProducer,
            ITempDirectoryStorageManager tempDirectoryStorageManager, IAudiateIntegrationLogger audiateIntegrationLogger)
        {
            _projectInternalCreator = projectInternalCreator ?? throw new ArgumentNullException(nameof(projectInternalCreator));
            _projectProducer = projectProducer ?? throw new ArgumentNullException(nameof(projectProducer));
            _audiateIntegrationLogger = audiateIntegrationLogger ?? throw new ArgumentNullException(nameof(audiateIntegrationLogger));
            _tempDirectoryStorageManager = tempDirectoryStorageManager ?? throw new ArgumentNullException(nameof(tempDirectoryStorageManager));
        }

        private (string WavFilePath, bool Cancelled) GenerateWavFile(ProjectInternal newProject, string mediaFilePath)
        {
            // A project that could not be created counts as a failure, not a cancellation, and no
            // folder is created.
            if (newProject == null)
            {
                _audiateIntegrationLogger.LogError(NeverTranslateClass.NeverTranslate("AudiateWavFileGenerator: cannot generate project for Audidate"));
                return (string.Empty, false);
            }

            // The fallback name is used both for the output file and in the rendering caption.
            if (string.IsNullOrEmpty(mediaFilePath))
            {
                mediaFilePath = NeverTranslateClass.NeverTranslate("GroupAudio.wav");
            }
            // Keeps only the file name and forces the .wav extension, so C:\media\clip.mp4 yields
            // clip.wav.
            var wavFilename = Path.ChangeExtension(Path.GetFileName(mediaFilePath), WavExtension);
            // A fresh GUID in the folder name keeps each export separate, so two exports of the
            // same media name do not overwrite each other.
            var audiateExportDirectory = _tempDirectoryStorageManager.CreateDirectory(NeverTranslateClass.NeverTranslate("ToAudiate_") + Guid.NewGuid().ToString());
            var wavFilePath = Path.Combine(audiateExportDirectory, wavFilename);
            var preparingWavForEditingTaskString = String.Format(WPFElementsRes.Properties.Resources.IDS_Preparing_Media_For, AudiateConstants.ObsaDexAudiate);
            var audioRenderingTaskString = String.Format(WPFElementsRes.Properties.Resources.IDS_Rendering_Media, Path.GetFileName(mediaFilePath));
            var producerResult = _projectProducer.ProduceWavWithWorker(newProject, wavFilePath, preparingWavForEditingTaskString, audioRenderingTaskString);
            // Any result other than Success, Cancel included, deletes the folder and returns an
            // empty path; the flag is true only for Cancel.
            if (producerResult != ProductionResult.Success)
            {
                _audiateIntegrationLogger.LogError(NeverTranslateClass.NeverTranslate("AudiateWavFileGenerator: cannot produce wav file for Audiate"));
                _tempDirectoryStorageManager.DeleteDirectory(audiateExportDirectory);
                return (string.Empty, producerResult == ProductionResult.Cancel);
            }

            // Reached only on Success, so the flag here is always false.
            return (wavFilePath, producerResult == ProductionResult.Cancel);
        }

        /// <summary>
        /// If FromJson returns null, GenerateWavFile logs an error and returns an empty path with
        /// the flag false.
        /// </summary>
        public (string WavFilePath, bool Cancelled) GenerateWavFileFromProjectJSON(string projectJSON, string mediaFilePath)
        {
            var newProject = _projectInternalCreator.FromJson(projectJSON, false);
            return GenerateWavFile(newProject, mediaFilePath);
        }
    }
}
