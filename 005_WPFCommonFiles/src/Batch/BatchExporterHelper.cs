/*
 * Converts an ExporterPreset into the settings object that each export format needs: WebM, MP4,
 * GIF, M4A or SmartPlayer. Each builder walks the preset's TypeSettings list and applies each kind
 * of entry it recognises, so a later entry of the same kind overwrites values set by an earlier
 * one. Output dimensions come either from the preset or from the project size rounded to an even
 * number of pixels. The SmartPlayer builder also changes the preset, adding a default options
 * entry when it has none.
 */
#region

using System;
using System.Linq;
using InteropDependencies.Production;
using ObsaDex.Luma;
using WPFCommonFiles.Exporter;
using WPFCommonFiles.Exporter.Presets;
using WPFCommonFiles.Exporter.SCORM;
using WPFCommonFiles.Exporter.SmartPlayer;

#endregion

namespace WPFCommonFiles.Batch
{
	public static class BatchExporterHelper
	{
		public static bool ShouldRenderCaptions(ExporterPreset preset)
		{
			// Only the first captions entry counts. A preset with no captions entry renders no
			// captions.
			var captionSettings = preset.TypeSettings
				.Where(s => s is ExporterCaptionsData)
				.FirstOrDefault() as ExporterCaptionsData;

			if (captionSettings == null)
			{
				return false;
			}

			return captionSettings.ShouldRenderCaptions;
		}

		public static WebmExporterSettings CreateWebMExporterSettings(ExporterPreset preset, (double Item1, double Item2) projectSize)
		{
			var webmExporterSettings = new WebmExporterSettings();

			foreach (var s in preset.TypeSettings)
			{
				if (s is ExporterDimensionData dimensionSettings)
				{
					webmExporterSettings.SetOutputWidth(WidthFromDimensionData(dimensionSettings, projectSize.Item1));
					webmExporterSettings.SetOutputHeight(HeightFromDimensionData(dimensionSettings, projectSize.Item2));
				}

				if (s is ExporterWebMEncodingData encodingSettings)
				{
					// The keyframe interval is the product of the two values. For example, a
					// KeyframeRate of 5 at 30 fps gives 150.
					webmExporterSettings.SetKeyframeInterval(encodingSettings.KeyframeRate * encodingSettings.FrameRate);
					webmExporterSettings.SetOutputFrameRate((float)encodingSettings.FrameRate);
					webmExporterSettings.SetVideoQuality(encodingSettings.VideoQuality);
					webmExporterSettings.SetExportWithTransparentCanvas(encodingSettings.TransparentBackground);
				}

				if (s is ExporterAudioData audioSettings)
				{
					webmExporterSettings.SetAudioBitrate(audioSettings.AudioBitrate.GetBitrateInt());
				}

			}
			return webmExporterSettings;
		}

		public static MP4ExporterSettings CreateMP4ExporterSettings(ExporterPreset preset, (double Item1, double Item2) projectSize)
		{
			var mp4ExporterSettings = new MP4ExporterSettings();

			// The video profile is fixed and audio is always encoded, whatever the preset says.
			mp4ExporterSettings.SetVideoProfile(MP4VideoProfile.X264Main32);
			mp4ExporterSettings.SetWillEncodeAudio(true);

			foreach (var s in preset.TypeSettings)
			{
				if (s is ExporterDimensionData dimensionSettings)
				{
					mp4ExporterSettings.SetOutputWidth(WidthFromDimensionData(dimensionSettings, projectSize.Item1));
					mp4ExporterSettings.SetOutputHeight(HeightFromDimensionData(dimensionSettings, projectSize.Item2));
				}

				if (s is ExporterMP4EncodingData encodingSettings)
				{
					mp4ExporterSettings.SetKeyframeInterval(encodingSettings.KeyframeRate * encodingSettings.FrameRate);
					mp4ExporterSettings.SetOutputFrameRate(encodingSettings.FrameRate);
					mp4ExporterSettings.SetVideoQuality(encodingSettings.VideoQuality);
					mp4ExporterSettings.SetUseGpuEncoding(encodingSettings.UseGpuEncoding);
				}

				if (s is ExporterAudioData audioSettings)
				{
					mp4ExporterSettings.SetAudioBitrate(audioSettings.AudioBitrate.GetBitrateInt());
				}
			}

			return mp4ExporterSettings;
		}

		public static GIFExporterSettings CreateGIFExporterSettings(ExporterPreset preset, (double Item1, double Item2) projectSize)
		{
			var gifExporterSettings = new GIFExporterSettings();

			foreach (var s in preset.TypeSettings)
			{
				if (s is ExporterDimensionData dimensionSettings)
				{
					gifExporterSettings.SetOutputWidth(WidthFromDimensionData(dimensionSettings, projectSize.Item1));
					gifExporterSettings.SetOutputHeight(HeightFromDimensionData(dimensionSettings, projectSize.Item2));
				}

				if (s is ExporterGIFEncodingData encodingSettings)
				{
					// GIF takes only the loop count and frame rate from its encoding data. The
					// frame rate is narrowed to float, as for WebM.
					gifExporterSettings.SetLoopCount(encodingSettings.Loop.LoopCount);
					gifExporterSettings.SetOutputFrameRate((float)encodingSettings.FrameRate);
				}

			}
			return gifExporterSettings;
		}

		public static M4AExporterSettings CreateM4AExporterSettings(ExporterPreset preset)
		{
			var m4AExporterSettings = new M4AExporterSettings();

			foreach (var s in preset.TypeSettings)
			{
				if (s is ExporterAudioData audioSettings)
				{
					// M4A is audio only, so only the audio bitrate entry applies. With no such
					// entry the bitrate keeps its default.
					m4AExporterSettings.SetBitRate(audioSettings.AudioBitrate.GetBitrateInt());
				}
			}

			return m4AExporterSettings;
		}

		public static SmartPlayerOptions CreateSmartPlayerOptions(ExporterPreset preset, (double Item1, double Item2) projectSize, string tempFullPath, string finalFullPath, IPostProductionGate _postProductionGate)
		{
			var smartPlayerOptions = new SmartPlayerOptions();
			smartPlayerOptions.MP4TempFullPath = tempFullPath;
			smartPlayerOptions.MP4FinalFullPath = finalFullPath;

			// TypeSettings is replaced with an appended sequence, which changes the caller's
			// preset. The appended entry comes last, so the loop below reaches it after any
			// dimension data has set the video size.
			if (!preset.TypeSettings.Any(s => s is ExporterSmartPlayerOptionsData))
			{
				preset.TypeSettings = preset.TypeSettings.Append(new ExporterSmartPlayerOptionsData());
			}

			foreach (var s in preset.TypeSettings)
			{
				if (s is ExporterDimensionData dimensionData)
				{
					smartPlayerOptions.VideoWidth = WidthFromDimensionData(dimensionData, projectSize.Item1);
					smartPlayerOptions.VideoHeight = HeightFromDimensionData(dimensionData, projectSize.Item2);
				}

				if (s is ExporterMP4EncodingData encodingSettings)
				{
					smartPlayerOptions.VideoFrameRate = encodingSettings.FrameRate;
				}
				
				if (s is ExporterSmartPlayerData smartPlayerData)
				{
					smartPlayerOptions.UseScorm = smartPlayerData.IsUseScorm;
					smartPlayerOptions.IsExportSmartPlayerFiles = smartPlayerData.IsExportSmartPlayerFiles;
				}

				if (s is SCORMData scormData)
				{
					SmartPlayerHelper.UpdateFromScormData(smartPlayerOptions, scormData);
				}

				if (s is ExporterSmartPlayerOptionsData smartPlayerExporterData)
				{
					if (!smartPlayerExporterData.DimensionIsValid()) 
					{ // we fallback to dimensions from project if no dimensions specified in smartplayer options
						smartPlayerExporterData.UpdateEmbedDimensions(smartPlayerOptions.VideoWidth, smartPlayerOptions.VideoHeight);
					}

					// The caption bar height is computed for the final video size and passed on,
					// so the embed caption area can be recalculated for those dimensions.
					var captionBarHeight = _postProductionGate.GetCaptionBarHeight(smartPlayerOptions.VideoWidth, smartPlayerOptions.VideoHeight);
					SmartPlayerHelper.UpdateEmbedCaptionAreaForNewDimensions(smartPlayerExporterData, smartPlayerOptions.VideoWidth, smartPlayerOptions.VideoHeight, captionBarHeight);

					SmartPlayerHelper.UpdateFromSmartPlayerOptionsData(smartPlayerOptions, smartPlayerExporterData);
				}
			}
			return smartPlayerOptions;
		}

		private static int WidthFromDimensionData(ExporterDimensionData dimensionData, double projectWidth)
		{
			if (!dimensionData.UseProjectDimension)
			{
				return dimensionData.Width;
			}

			// Rounds to the nearest even width. For example, 1281.4 / 2 = 640.7 rounds to 641,
			// giving 1282. Math.Round rounds midpoints to even by default, so 1281 / 2 = 640.5
			// becomes 640, giving 1280.
			return (int)Math.Round(projectWidth / 2) * 2;
		}

		private static int HeightFromDimensionData(ExporterDimensionData dimensionData, double projectHeight)
		{
			if (!dimensionData.UseProjectDimension)
			{
				return dimensionData.Height;
			}

			// Same even rounding for height. For example, 719 / 2 = 359.5 rounds to 360, giving
			// 720.
			return (int)Math.Round(projectHeight / 2) * 2;
		}
	}
}
