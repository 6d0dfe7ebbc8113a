/*
 * Builds the exporter for one batch item from its preset type. Each case derives type-specific
 * settings through BatchExporterHelper, most of them from the project's canvas size, and passes
 * them with the output path to a new exporter. Render options are fetched from the provider on
 * each call.
 */
using System;
using ObsaDex.Luma;
using WPFCommonFiles.C2PA;
using WPFCommonFiles.Exporter;
using WPFCommonFiles.Exporter.Presets;
using WPFCommonFiles.Production;

namespace WPFCommonFiles.Batch
{
  public class FileTypeExporterFactory : IFileTypeExporterFactory
  {
    private readonly IRenderOptionsProvider _renderOptionsProvider;
    private readonly IAIContentLabelingConfigurator _aIContentLabelingConfigurator;

    public FileTypeExporterFactory(IRenderOptionsProvider renderOptionsProvider, IAIContentLabelingConfigurator aIContentLabelingConfigurator)
    {
      _renderOptionsProvider = renderOptionsProvider ?? throw new ArgumentNullException(nameof(renderOptionsProvider));
      _aIContentLabelingConfigurator = aIContentLabelingConfigurator ?? throw new ArgumentNullException(nameof(aIContentLabelingConfigurator));
    }

    public IExporter CreateExporter(ProjectInternal project, ExporterPreset preset, string outputFilePath)
    {
      // The GIF, WebM and MP4 cases set this object's caption flag from the preset before handing
      // it on; the M4A case does not use it.
      var renderOptions = _renderOptionsProvider.CurrentRenderOptions();
      switch (preset.Type)
      {
        // GIF output gets AI content labeling settings and render options but no VST library.
        case ExporterFileType.GIF:
          var gifExporterSettings = BatchExporterHelper.CreateGIFExporterSettings(preset, (project.CanvasWidth, project.CanvasHeight));
          _aIContentLabelingConfigurator.ConfigureAIExporterSettings(gifExporterSettings);
          renderOptions.ShouldRenderCaptions = BatchExporterHelper.ShouldRenderCaptions(preset);
          return new GIFExporter(project, outputFilePath, gifExporterSettings, renderOptions);
        
        // Audio-only export takes no canvas size and no render options, only its settings and the
        // VST library.
        case ExporterFileType.M4A:
          var m4AExporterSettings = BatchExporterHelper.CreateM4AExporterSettings(preset);
          _aIContentLabelingConfigurator.ConfigureAIExporterSettings(m4AExporterSettings);
          var m4aSimpleVSTLibrary = _renderOptionsProvider.GetSimpleVSTLibrary();
          return new M4AExporter(project, outputFilePath, m4AExporterSettings, m4aSimpleVSTLibrary);
        
        // Unlike the other cases, the WebM settings are not passed to the AI content labeling
        // configurator.
        case ExporterFileType.WebM:
          var webmExporterSettings = BatchExporterHelper.CreateWebMExporterSettings(preset, (project.CanvasWidth, project.CanvasHeight));
          renderOptions.ShouldRenderCaptions = BatchExporterHelper.ShouldRenderCaptions(preset);
          var simpleVSTLibrary = _renderOptionsProvider.GetSimpleVSTLibrary();
          return new WebmExporter(project, outputFilePath, webmExporterSettings, renderOptions, simpleVSTLibrary);

        // Any preset type not listed above, including the smart player type, is built as an MP4
        // export.
        case ExporterFileType.MP4:
        default:
          var settings = BatchExporterHelper.CreateMP4ExporterSettings(preset, (project.CanvasWidth, project.CanvasHeight));
          _aIContentLabelingConfigurator.ConfigureAIExporterSettings(settings);
          renderOptions.ShouldRenderCaptions = BatchExporterHelper.ShouldRenderCaptions(preset);
          var librarySettings = _renderOptionsProvider.GetSimpleVSTLibrary();
          return new MP4Exporter(project, outputFilePath, settings, renderOptions, librarySettings);
      }
    }
  }
}
