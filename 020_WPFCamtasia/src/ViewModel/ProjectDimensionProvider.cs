/*
 * Supplies the preset project sizes offered for each project dimension type, as lists of
 * DimensionInfo entries with a localized name, width, height and, on most entries, a ShowDimension
 * flag. GetDimensionListFromType is the only public entry point and picks one of four private
 * builders by type. Each builder creates a new list on every call, so a caller can change or
 * reorder its list without affecting later calls. In every list the first entry has a width and
 * height of -1, and the fixed sizes follow it.
 */
using WPFCommonFiles.DataTypes;

namespace WPFCamtasia.ViewModel;

public static class ProjectDimensionProvider
{
    /// <summary>
    /// Gets a list of project dimensions relevant to the specified type (i.e. Horizontal, Vertical, etc.)
    /// </summary>
    /// <param name="projectDimensionType">Type of project</param>
    /// <returns>Collection of dimensions</returns>
    public static List<DimensionInfo> GetDimensionListFromType(ProjectDimensionType projectDimensionType)
    {
        // Each case hands off to one builder; for example SQUARE returns three entries: the -1 by
        // -1 entry, then 600x600 and 1080x1080.
        switch (projectDimensionType)
        {
            case ProjectDimensionType.AUTOMATIC: return GetAllAutomaticDimensions();
            case ProjectDimensionType.HORIZONTAL: return GetAllHorizontalDimensions();
            case ProjectDimensionType.SQUARE: return GetAllSquareDimensions();
            case ProjectDimensionType.VERTICAL: return GetAllVerticalDimensions();
            // An enum value outside the four handled cases yields an empty list rather than an
            // exception, so callers must cope with zero entries.
            default: return new List<DimensionInfo>();
        }
    }
        
    /// <summary>
    /// Gets a collection of dimensions that will automatically size the project
    /// to whatever the first video clip is.
    /// </summary>
    private static List<DimensionInfo> GetAllAutomaticDimensions()
    {
        // Unlike the other lists, the fixed entries here run from larger to smaller, 1920x1080
        // then 1280x720 (both 16:9), and no entry sets ShowDimension.
        return new List<DimensionInfo>
        {
            new() { DimensionName = WPFElementsRes.Properties.Resources.IDS_EditingDimAutomaticSizes, Width = -1, Height = -1 },
            new() { DimensionName = WPFElementsRes.Properties.Resources.IDS_Project_Dimension_Max_1080, Width = 1920, Height = 1080 },
            new() { DimensionName = WPFElementsRes.Properties.Resources.IDS_Project_Dimension_Max_720, Width = 1280, Height = 720 }
        };
    }

    /// <summary>
    /// Gets a collection of horizontal aspect ratio dimensions.
    /// </summary>
    private static List<DimensionInfo> GetAllHorizontalDimensions()
    {
        return new List<DimensionInfo>
        {
            new()
            {
                // Only this first entry leaves ShowDimension unset; the seven fixed sizes after it
                // set it true and run in ascending width. Their ratios differ: 640x480 is 4:3;
                // 1280x720, 1920x1080, 2560x1440 and 3840x2160 are 16:9; 600x315 and 2048x1080 are
                // both about 1.9:1.
                DimensionName = WPFElementsRes.Properties.Resources.IDS_Project_Dimension_Horizontal, Width = -1,
                Height = -1
            },
            new()
            {
                DimensionName = WPFElementsRes.Properties.Resources.IDS_Project_Dimension_AD,
                Width = 600,
                Height = 315,
                ShowDimension = true
            },
            new()
            {
                DimensionName = WPFElementsRes.Properties.Resources.IDS_Project_Dimension_SD,
                Width = 640,
                Height = 480,
                ShowDimension = true
            },
            new()
            {
                DimensionName = WPFElementsRes.Properties.Resources.IDS_Project_Dimension_HD,
                Width = 1280,
                Height = 720,
                ShowDimension = true
            },
            new()
            {
                DimensionName = WPFElementsRes.Properties.Resources.IDS_Project_Dimension_FHD,
                Width = 1920,
                Height = 1080,
                ShowDimension = true
            },
            new()
            {
                DimensionName = WPFElementsRes.Properties.Resources.IDS_Project_Dimension_2K,
                Width = 2048,
                Height = 1080,
                ShowDimension = true
            },
            new()
            {
                DimensionName = WPFElementsRes.Properties.Resources.IDS_Project_Dimension_QHD,
                Width = 2560,
                Height = 1440,
                ShowDimension = true
            },
            new()
            {
                DimensionName = WPFElementsRes.Properties.Resources.IDS_Project_Dimension_4K,
                Width = 3840,
                Height = 2160,
                ShowDimension = true
            }
        };
    }

    /// <summary>
    /// Gets a collection of square aspect ratio dimensions.
    /// </summary>
    private static List<DimensionInfo> GetAllSquareDimensions()
    {
        return new List<DimensionInfo>
        {
            new()
            {
                // As in the horizontal list, the -1 by -1 entry leaves ShowDimension unset, while
                // 600x600 and 1080x1080 set it true and have equal width and height.
                DimensionName = WPFElementsRes.Properties.Resources.IDS_Project_Dimension_Square, Width = -1,
                Height = -1
            },
            new()
            {
                DimensionName = WPFElementsRes.Properties.Resources.IDS_Project_Dimension_Square_Small,
                Width = 600,
                Height = 600,
                ShowDimension = true
            },
            new()
            {
                DimensionName = WPFElementsRes.Properties.Resources.IDS_Project_Dimension_Square_Large,
                Width = 1080,
                Height = 1080,
                ShowDimension = true
            },
        };
    }

    /// <summary>
    /// Gets a collection of vertical aspect ratio dimensions.
    /// </summary>
    private static List<DimensionInfo> GetAllVerticalDimensions()
    {
        // Here all four entries set ShowDimension true, the -1 by -1 one included. The fixed sizes
        // are taller than wide: 600x750 and 1080x1350 are 4:5, and 1080x1920 is 9:16.
        return new List<DimensionInfo>
        {
            new() { DimensionName = WPFElementsRes.Properties.Resources.IDS_Project_Dimension_Vertical, Width = -1, Height = -1, ShowDimension = true },
            new() { DimensionName = WPFElementsRes.Properties.Resources.IDS_Project_Dimension_Vertical_Small, Width = 600,  Height = 750, ShowDimension = true },
            new() { DimensionName = WPFElementsRes.Properties.Resources.IDS_Project_Dimension_Vertical_Large, Width = 1080, Height = 1350, ShowDimension = true },
            new() { DimensionName = WPFElementsRes.Properties.Resources.IDS_Project_Dimension_Vertical_FHD, Width = 1080, Height = 1920, ShowDimension = true },
        };
    }
}
