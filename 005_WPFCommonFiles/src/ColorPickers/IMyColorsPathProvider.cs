namespace WPFCommonFiles.ColorPickers;

/// <summary>
/// Where the colors a user saved in the color picker are kept.
/// </summary>
public interface IMyColorsPathProvider
{
    string FilePath { get; }
}
