/*
 * Maps a ProjectDimensionType to a list of named size presets. Every non-empty list starts with an
 * entry that holds the group's title string and -1 for width and height, followed by concrete
 * pixel sizes. The concrete entries set ShowDimension to true, except in the automatic group,
 * where it is left at its default. Each call builds new lists, so callers may change the result
 * freely.
 */
using System.Collections.Generic;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Helpers;
using WPFElementsRes.Properties;

namespace WPFCommonFiles.Helpers
{
	public static class ProjectDimensionProvider
	{
		public static List<DimensionInfo> GetDimensionListFromType(ProjectDimensionType projectDimensionType)
		{
			// Any value not listed here falls to default and yields an empty list rather than an
			// exception.
			switch (projectDimensionType)
			{
				case ProjectDimensionType.Project_Dimension_Automatic:
					return GetAllAutomaticDimensions();
				case ProjectDimensionType.Project_Dimension_Wide:
					return GetAllWideDimensions();
				case ProjectDimensionType.Project_Dimension_SocialMedia:
					return GetAllSocialMediaDimensions();
				case ProjectDimensionType.Project_Dimension_ObsaDexCapture:
					return GetAllObsaDexCaptureDimensions();
				case ProjectDimensionType.Project_Dimension_Device:
					return GetAllDeviceDimensions();
				default:
					return new List<DimensionInfo>();
			}
		}

		private static List<DimensionInfo> GetAllAutomaticDimensions()
		{
			var dimensionList = new List<DimensionInfo>();
			// The title entry comes first. The two sizes after it are both 16:9, and unlike the
			// other groups they do not set ShowDimension.
			dimensionList.Add(new DimensionInfo() { DimensionName = Resources.IDS_EditingDimAutomaticSizes, Width = -1, Height = -1 });
			dimensionList.Add(new DimensionInfo() { DimensionName = Resources.IDS_Project_Dimension_Max_1080, Width = 1920, Height = 1080 });
			dimensionList.Add(new DimensionInfo() { DimensionName = Resources.IDS_Project_Dimension_Max_720, Width = 1280, Height = 720 });
			return dimensionList;
		}

		private static List<DimensionInfo> GetAllWideDimensions()
		{
			var dimensionList = new List<DimensionInfo>();
			dimensionList.Add(new DimensionInfo() { DimensionName = Resources.IDS_EditingDimWidescreen, Width = -1, Height = -1 });
			// 3840x2160, 1920x1080 and 1280x720 all share a 16:9 ratio, e.g. 3840/2160 ≈ 1.78.
			dimensionList.Add(new DimensionInfo() { DimensionName = Resources.IDS_Project_Dimension_Wide_4K, Width = 3840, Height = 2160, ShowDimension = true });
			dimensionList.Add(new DimensionInfo() { DimensionName = Resources.IDS_Project_Dimension_Wide_1080, Width = 1920, Height = 1080, ShowDimension = true });
			dimensionList.Add(new DimensionInfo() { DimensionName = Resources.IDS_Project_Dimension_Wide_720, Width = 1280, Height = 720, ShowDimension = true });
			return dimensionList;
		}

		private static List<DimensionInfo> GetAllSocialMediaDimensions()
		{
			var dimensionList = new List<DimensionInfo>();
			dimensionList.Add(new DimensionInfo() { DimensionName = Resources.IDS_Project_Dimension_Social_Media, Width = -1, Height = -1 });
			// The first preset is square at 640x640; the second, 820x462, is about 1.77:1.
			dimensionList.Add(new DimensionInfo() { DimensionName = Resources.IDS_Project_Dimension_Instagram, Width = 640, Height = 640, ShowDimension = true });
			dimensionList.Add(new DimensionInfo() { DimensionName = Resources.IDS_Project_Dimension_Facebook_Cover_Video, Width = 820, Height = 462, ShowDimension = true });
			return dimensionList;
		}

		private static List<DimensionInfo> GetAllObsaDexCaptureDimensions()
		{
			var dimensionList = new List<DimensionInfo>();
			// Unlike the other titles, this one is a format string, and the literal "ObsaDex"
			// fills its first placeholder.
			dimensionList.Add(new DimensionInfo() { DimensionName = string.Format(Resources.IDS_Project_Dimension_ObsaDex_Capture, "ObsaDex"), Width = -1, Height = -1 });
			// This group mixes orientations: 886x1920 is portrait (width < height), while
			// 1920x1440 (4:3) and 1920x1342 are landscape.
			dimensionList.Add(new DimensionInfo() { DimensionName = Resources.IDS_Project_Dimension_iPhone_XS_XS_Max, Width = 886, Height = 1920, ShowDimension = true });
			dimensionList.Add(new DimensionInfo() { DimensionName = Resources.IDS_Project_Dimension_iPad_97Inch, Width = 1920, Height=1440, ShowDimension = true });
			dimensionList.Add(new DimensionInfo() { DimensionName = Resources.IDS_Project_Dimension_iPad_11Inch, Width = 1920, Height=1342, ShowDimension = true });
			return dimensionList;
		}

		private static List<DimensionInfo> GetAllDeviceDimensions()
		{
			var dimensionList = new List<DimensionInfo>();
			dimensionList.Add(new DimensionInfo() { DimensionName = Resources.IDS_Project_Dimension_Device_Specific_Sizes, Width = -1, Height = -1 });
			// This group has two portrait sizes, 1125x2436 and 1242x2688, and one 4:3 landscape
			// size, 2048x1536.
			dimensionList.Add(new DimensionInfo() { DimensionName = Resources.IDS_Project_Dimension_iPhone_XS, Width = 1125, Height = 2436, ShowDimension = true });
			dimensionList.Add(new DimensionInfo() { DimensionName = Resources.IDS_Project_Dimension_iPhone_XS_Max, Width = 1242, Height = 2688, ShowDimension = true });
			dimensionList.Add(new DimensionInfo() { DimensionName = Resources.IDS_Project_Dimension_iPad, Width = 2048, Height = 1536, ShowDimension = true });
			return dimensionList;
		}
	}
}
