/*
 * Runs a media export through a progress worker and turns its outcome into a ProductionResult.
 * Each format method first gathers what its exporter needs. The WebM, MP4 and GIF paths take
 * shared render options. The WebM, MP4 and M4A paths take the VST library from the render options
 * provider. The MP4, GIF, M4A and WAV paths apply AI content labeling to their settings. Each
 * method then builds the matching exporter, optionally narrows its range and wraps it in an
 * ExporterWithProgress. ProduceWithWorker queues ProduceAsync on a new worker, forwards percentage
 * progress to it and maps the worker's events to the returned result. The using scopes keep each
 * exporter alive until the worker call returns.
 */
using System.Windows;
using System.Windows.Interop;
using WPFCommonFiles.Production.Exceptions;
using WPFCommonFiles.Workers;
using SharedManagedTypes.Logging;
using WPFCommonFiles.C2PA;
using System;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;
using System.Threading;
using NeverTranslateNS;
using ObsaDex.Luma;
using System.Xml.Serialization;

namespace WPFCommonFiles.Production
{
    public class ProjectProducer : IProjectProducer
    {
        private readonly IProgressAsynchronousWorkerFactory _progressAsynchronousWorkerFactory;
        private readonly IRenderOptionsProvider _renderOptionsProvider;
        private readonly IAIContentLabelingConfigurator _aIContentLabelingConfigurator;

        public ProjectProducer(IProgressAsynchronousWorkerFactory progressAsynchronousWorkerFactory, IRenderOptionsProvider renderOptionsProvider, IAIContentLabelingConfigurator aIContentLabelingConfigurator)
        {
            _progressAsynchronousWorkerFactory = progressAsynchronousWorkerFactory ?? throw new ArgumentNullException(nameof(progressAsynchronousWorkerFactory));
            _renderOptionsProvider = renderOptionsProvider ?? throw new ArgumentNullException(nameof(renderOptionsProvider));
            _aIContentLabelingConfigurator = aIContentLabelingConfigurator ?? throw new ArgumentNullException(nameof(aIContentLabelingConfigurator));
        }

        /// <summary>
        /// Awaits the exporter and returns its status. A cancellation exception becomes a status
        /// marked eCancelled instead of propagating, while any other exception escapes to the
        /// worker. Because the await never assigned a value in that case, the cancelled status is
        /// the freshly constructed default object with only Status changed.
        /// </summary>
        private async Task<ExportStatus> ProduceAsync(ExporterWithProgress exporterWithProgress, IProgress<ExportStatus> progress, CancellationToken cancellationToken)
        {
            ExportStatus exportStatus = new ExportStatus();
            try
            {
                exportStatus = await exporterWithProgress.StartAsync(progress, cancellationToken);
            }
            catch (OperationCanceledException)
            {
                exportStatus.Status = ExportStatusEnum.eCancelled;
            }

            return exportStatus;
        }

        /// <summary>
        /// Runs one export on a worker created for this call only, and reports Cancel, Fail or
        /// Success from local flags that the worker's events set.
        /// </summary>
        public ProductionResult ProduceWithWorker(ExporterWithProgress exporterWithProgress, string workerTitle, string workerDescription)
        {
            var worker = _progressAsynchronousWorkerFactory.Create();

            var productionProgress = new Progress<ExportStatus>(handler =>
            {
                // Converts the exporter's percentage to the fraction the worker expects. For
                // example, a Progress of 42 is reported as 0.42.
                worker.Progress.Report(handler.Progress / 100d);
            });

            bool successfulProduction = false;
            bool canceledProduction = false;

            worker.WorkFailed += (object sender, Workers.WorkFailedEventArgs eventArgs) =>
            {
                // Rethrows the worker's exception with its original stack trace, so a failed run
                // surfaces as an exception from the code raising WorkFailed rather than as a Fail
                // result.
                ExceptionDispatchInfo.Capture(eventArgs.Exception).Throw();
            };

            worker.WorkSucceeded += (_, _) =>
            {
                successfulProduction = true;
            };

            worker.WorkCanceled += (_, _) =>
            {
                canceledProduction = true;
            };

            // worker.CancellationToken is read when the work runs and passed to StartAsync, so the
            // exporter observes the worker's token. An OperationCanceledException from it is
            // mapped to eCancelled in ProduceAsync.
            worker.AddWork(() => ProduceAsync(exporterWithProgress, productionProgress, worker.CancellationToken), workerDescription);

            worker.DoWorkAsync(workerTitle, true,
                true, false);

            // Cancel is checked before success, so if both events fired the result is Cancel. If
            // neither fired, the result is Fail.
            if (canceledProduction)
            {
                return ProductionResult.Cancel;
            }
            if (!successfulProduction)
            {
                return ProductionResult.Fail;
            }

            return ProductionResult.Success;
        }

        public ProductionResult ProduceWebmWithWorker(ProjectInternal project, ProductionOptions productionOptions, WebmExporterSettings webmExporterSettings, string workerTitle, string workerDescription)
        {
            // CurrentRenderOptions returns the provider's cached instance, so setting
            // ShouldRenderCaptions here changes the shared object. The value persists until the
            // next production that sets it.
            RenderOptions renderOptions = _renderOptionsProvider.CurrentRenderOptions();
            renderOptions.ShouldRenderCaptions = productionOptions.ShouldRenderCaptions;

            try
            {
                SimpleVSTLibrary vstLibrary = _renderOptionsProvider.GetSimpleVSTLibrary();

                // The using declaration disposes the exporter when the try block ends, after
                // ProduceWithWorker has returned. exporterWithProgress, declared later, is
                // disposed first.
                using var webmExporter = new WebmExporter(project, productionOptions.OutputFilePath, webmExporterSettings, renderOptions, vstLibrary);

                if (productionOptions.Range != null)
                {
                    webmExporter.SetRangeToExport(productionOptions.Range.Item1, productionOptions.Range.Item2);
                }

                using var exporterWithProgress = new ExporterWithProgress(webmExporter);

                return ProduceWithWorker(exporterWithProgress, workerTitle, workerDescription);

            }
            catch (Exception ex)
            {
                // Any exception in the block is wrapped in RendererCreationFailedException,
                // including one that escapes ProduceWithWorker, not only failures to construct the
                // exporter.
                throw new RendererCreationFailedException(NeverTranslateClass.NeverTranslate("CSEncodeLibException"), ex);
            }
        }

        public ProductionResult ProduceMp4WithWorker(ProjectInternal project, ProductionOptions productionOptions, MP4ExporterSettings mp4ExporterSettings, string workerTitle, string workerDescription)
        {
            RenderOptions renderOptions = _renderOptionsProvider.CurrentRenderOptions();
            renderOptions.ShouldRenderCaptions = productionOptions.ShouldRenderCaptions;

            try
            {
                SimpleVSTLibrary vstLibrary = _renderOptionsProvider.GetSimpleVSTLibrary();
                // Labeling is applied to the settings object before that object is handed to the
                // MP4Exporter constructor.
                _aIContentLabelingConfigurator.ConfigureAIExporterSettings(mp4ExporterSettings);

                using (var mp4Exporter = new MP4Exporter(project, productionOptions.OutputFilePath, mp4ExporterSettings, renderOptions, vstLibrary))
                {
                    if (productionOptions.Range != null)
                    {
                        mp4Exporter.SetRangeToExport(productionOptions.Range.Item1, productionOptions.Range.Item2);
                    }
                    using (var exporterWithProgress = new ExporterWithProgress(mp4Exporter))
                    {
                        return ProduceWithWorker(exporterWithProgress, workerTitle, workerDescription);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new RendererCreationFailedException(NeverTranslateClass.NeverTranslate("CSEncodeLibException"), ex);
            }
        }

        public ProductionResult ProduceGifWithWorker(ProjectInternal project, ProductionOptions productionOptions, GIFExporterSettings gifExporterSettings, string workerTitle, string workerDescription)
        {
            RenderOptions renderOptions = _renderOptionsProvider.CurrentRenderOptions();
            renderOptions.ShouldRenderCaptions = productionOptions.ShouldRenderCaptions;

            try
            {
                _aIContentLabelingConfigurator.ConfigureAIExporterSettings(gifExporterSettings);
                // The GIF exporter is built without a VST library, unlike the WebM, MP4 and M4A
                // paths.
                using (var gifExporter = new GIFExporter(project, productionOptions.OutputFilePath, gifExporterSettings, renderOptions))
                {
                    if (productionOptions.Range != null)
                    {
                        gifExporter.SetRangeToExport(productionOptions.Range.Item1, productionOptions.Range.Item2);
                    }

                    using (var exporterWithProgress = new ExporterWithProgress(gifExporter))
                    {
                        return ProduceWithWorker(exporterWithProgress, workerTitle, workerDescription);
                    }
                }
            }
            catch (Exception e)
            {
                throw new RendererCreationFailedException(NeverTranslateClass.NeverTranslate("CSEncodeLibException"), e);
            }
        }

        public ProductionResult ProduceM4AWithWorker(ProjectInternal project, ProductionOptions productionOptions,
            M4AExporterSettings m4aExporterSettings, string workerTitle, string workerDescription)
        {
            try
            {
                // No RenderOptions are fetched in the M4A path, so the caption flag in
                // productionOptions is not read here.
                SimpleVSTLibrary vstLibrary = _renderOptionsProvider.GetSimpleVSTLibrary();
                _aIContentLabelingConfigurator.ConfigureAIExporterSettings(m4aExporterSettings);
                using (var m4aExporter = new M4AExporter(project, productionOptions.OutputFilePath, m4aExporterSettings, vstLibrary))
                {
                    if (productionOptions.Range != null)
                    {
                        m4aExporter.SetRangeToExport(productionOptions.Range.Item1, productionOptions.Range.Item2);
                    }

                    using (var exporterWithProgress = new ExporterWithProgress(m4aExporter))
                    {
                        return ProduceWithWorker(exporterWithProgress, workerTitle, workerDescription);
                    }
                }
            }
            catch (Exception e)
            {
                throw new RendererCreationFailedException(NeverTranslateClass.NeverTranslate("CSEncodeLibException"), e);
            }
        }

        public ProductionResult ProduceWavWithWorker(ProjectInternal project, string outputFilePath, string workerTitle, string workerDescription)
        {
            try
            {
                // The WAV settings are created and disposed inside this method instead of being
                // passed in. No range or render options are applied.
                using (var wavExporterSettings = new WAVExporterSettings())
                {
                    _aIContentLabelingConfigurator.ConfigureAIExporterSettings(wavExporterSettings);
                    using (var wavExporter = new WAVExporter(project, outputFilePath, wavExporterSettings))
                    {
                        using (var exporterWithProgress = new ExporterWithProgress(wavExporter))
                        {
                            return ProduceWithWorker(exporterWithProgress, workerTitle, workerDescription);
                        }
                    }
                }
            }
            catch
            {
                // Any exception here, including one that escapes ProduceWithWorker, yields Fail
                // instead of a RendererCreationFailedException as in the other formats.
                return ProductionResult.Fail;
            }
        }
    }
}
