/*
 * Produces a ProjectInternal as MP4, GIF, M4A, WAV or WebM through a worker given a title and a
 * description. Each method returns a ProductionResult, so callers check success the same way
 * whatever the format.
 */
using ObsaDex.Luma;

namespace WPFCommonFiles.Production
{
    public interface IProjectProducer
    {
        /// <summary>
        /// The format-specific settings object travels separately from the shared
        /// ProductionOptions, so each method adds only its own exporter settings type.
        /// </summary>
        ProductionResult ProduceMp4WithWorker(ProjectInternal project,
                                              ProductionOptions productionOptions,
                                              MP4ExporterSettings mp4ExporterSettings,
                                              string workerTitle,
                                              string workerDescription);

        ProductionResult ProduceGifWithWorker(ProjectInternal project,
                                              ProductionOptions productionOptions,
                                              GIFExporterSettings gifExporterSettings,
                                              string workerTitle,
                                              string workerDescription);

        /// <summary>
        /// Same shape as the MP4 and GIF methods, but with M4AExporterSettings as the format
        /// object.
        /// </summary>
        ProductionResult ProduceM4AWithWorker(ProjectInternal project,
                                              ProductionOptions productionOptions,
                                              M4AExporterSettings m4aExporterSettings,
                                              string workerTitle,
                                              string workerDescription);

        /// <summary>
        /// WAV takes an output path instead of ProductionOptions and has no settings object, so the
        /// path is the only output detail passed.
        /// </summary>
        ProductionResult ProduceWavWithWorker(ProjectInternal project,
                                              string outputFilePath,
                                              string workerTitle,
                                              string workerDescription);

        /// <summary>
        /// WebM matches the MP4 shape but takes WebmExporterSettings.
        /// </summary>
        ProductionResult ProduceWebmWithWorker(ProjectInternal project,
                                               ProductionOptions productionOptions,
                                               WebmExporterSettings webmExporterSettings,
                                               string workerTitle,
                                               string workerDescription);
    }
}
