/*
 * Turns an export preset's list of typed settings entries into encoder settings for MP4, GIF and
 * M4A output, and into options for Smart Player output. Each factory walks every entry and copies
 * values from the types it recognizes, ignoring all other types; a later entry of the same type
 * overwrites an earlier one. Dimensions either come from the preset or follow the project size,
 * rounded to an even number of pixels.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SystemInterface.IO;
using SystemWrapper.IO;
using System;
using System.Linq;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Documents;
using WPFCommonFiles.Exporter;
using WPFCommonFiles.Exporter.Presets;
using WPFCommonFiles.Exporter.SCORM;
using ESCMediaApi;
using WPFSharedFiles.Dialogs;

namespace WPFCamtasia.Batch
{
  public static class BatchExporterHelper
  {
    /// <summary>
    /// Uses the first captions entry in the preset; a preset without one does not render captions.
    /// </summary>
    public static bool ShouldRenderCaptions(ExporterPreset preset)
    {
      var captionsData = preset.TypeSettings.Where(s => s is ExporterCaptionsData).FirstOrDefault() as ExporterCaptionsData;

      if (captionsData == null)
      {
        return false;
      }
      return captionsData.ShouldRenderCaptions;
    }

    public static ObsaDex.Luma.MP4ExporterSettings CreateMP4ExporterSettings(ExporterPreset preset, (double, double) projectSize)
    {
      var settings = new ObsaDex.Luma.MP4ExporterSettings();
      // The H.264 High profile and audio encoding are set whatever the preset holds; only the
      // size, frame rate, keyframe, quality, GPU and audio bitrate values come from the preset.
      settings.SetVideoProfile(ObsaDex.Luma.MP4VideoProfile.H264High);
      settings.SetWillEncodeAudio(true);
      foreach (var exportData in preset.TypeSettings)
      {
        if (exportData is ExporterDimensionData dimensionData)
        {
          settings.SetOutputWidth(WidthFromDimensionData(dimensionData, projectSize.Item1));
          settings.SetOutputHeight(HeightFromDimensionData(dimensionData, projectSize.Item2));
        }
        if (exportData is ExporterMP4EncodingData encodingData)
        {
          // The keyframe interval is the product of the two rates, so a keyframe rate of 5 at 30
          // frames per second gives 150.
          settings.SetKeyframeInterval(encodingData.KeyframeRate * encodingData.FrameRate);
          settings.SetOutputFrameRate(encodingData.FrameRate);
          settings.SetVideoQuality(encodingData.VideoQuality);
          settings.SetUseGpuEncoding(encodingData.UseGpuEncoding);
        }
        if (exportData is ExporterAudioData audioData)
        {
          settings.SetAudioBitrateAverage(audioData.AudioBitrate.Bitrate);
        }
      }
      return settings;
    }

    public static ObsaDex.Luma.GIFExporterSettings CreateGIFExporterSettings(ExporterPreset preset, (double, double) projectSize)
    {
      var settings = new ObsaDex.Luma.GIFExporterSettings();
      foreach (var exportData in preset.TypeSettings)
      {
        if (exportData is ExporterDimensionData dimensionData)
        {
          settings.SetOutputWidth(WidthFromDimensionData(dimensionData, projectSize.Item1));
          settings.SetOutputHeight(HeightFromDimensionData(dimensionData, projectSize.Item2));
        }
        if (exportData is ExporterGIFEncodingData encodingData)
        {
          settings.SetLoopCount(encodingData.Loop.LoopCount);
          settings.SetOutputFrameRate(encodingData.FrameRate);
        }
      }
      return settings;
    }

    public static ObsaDex.Luma.M4AExporterSettings CreateM4AExporterSettings(ExporterPreset preset)
    {
      var settings = new ObsaDex.Luma.M4AExporterSettings();
      foreach (var exportData in preset.TypeSettings)
      {
        if (exportData is ExporterAudioData audioData)
        {
          settings.SetAACBitrate(audioData.AudioBitrate.Bitrate);
        }
      }
      return settings;
    }

    public static InteropDependencies.Production.SmartPlayerOptions CreateSmartPlayerOptions(ExporterPreset preset,
                                                                                              (double, double) projectSize,
                                                                                              string tempFullPath,
                                                                                              string finalFullPath)
    {
      // The paths are set before the loop, so they are present even when the preset has no
      // matching entries; fields with no matching entry keep the defaults of SmartPlayerOptions.
      var settings = new InteropDependencies.Production.SmartPlayerOptions();
      settings.MP4TempFullPath = tempFullPath;
      settings.MP4FinalFullPath = finalFullPath;

      foreach (var exportData in preset.TypeSettings)
      {
        if (exportData is ExporterDimensionData dimensionData)
        {
          settings.VideoWidth = WidthFromDimensionData(dimensionData, projectSize.Item1);
          settings.VideoHeight = HeightFromDimensionData(dimensionData, projectSize.Item2);
        }
        if (exportData is ExporterMP4EncodingData encodingData)
        {
          settings.VideoFrameRate = encodingData.FrameRate;
        }
        if (exportData is ExporterSmartPlayerData smartPlayerData)
        {
          settings.UseScorm = smartPlayerData.IsUseScorm;
          settings.IsExportSmartPlayerFiles = smartPlayerData.IsExportSmartPlayerFiles;
        }
        // The SCORM course fields are copied only when the preset contains a SCORMData entry.
        if (exportData is SCORMData scormData)
        {
          settings.ScormVersion = scormData.SelectedVersion.Version;
          settings.ScormCourseIdentifier = scormData.Identifier;
          settings.ScormCourseTitle = scormData.CourseTitle;
          settings.ScormCourseDescription = scormData.Description;
          settings.ScormCourseLanguage = scormData.Language;
          settings.ScormLessonTitle = scormData.LessonTitle;
          settings.ScormPassingScore = scormData.PassingScore;
          settings.ScormViewingPercentageRequired = scormData.ViewingPercentageRequired;
        }
      }
      return settings;
    }
    /// <summary>
    /// With UseProjectDimension set, the project size is halved, rounded with Math.Round and
    /// doubled to give an even value: 1279.6 becomes 639.8, then 640, then 1280. Otherwise the
    /// preset's fixed width is used as it is.
    /// </summary>
    static int WidthFromDimensionData(ExporterDimensionData dimensionData, double projectWidth) => dimensionData.UseProjectDimension ? ((int)Math.Round(projectWidth / 2.0)) * 2 : dimensionData.Width;
    /// <summary>
    /// Height follows the same even-rounding rule as width, applied to the project height.
    /// </summary>
    static int HeightFromDimensionData(ExporterDimensionData dimensionData, double projectHeight) => dimensionData.UseProjectDimension ? ((int)Math.Round(projectHeight / 2.0)) * 2 : dimensionData.Height;
  }
}
