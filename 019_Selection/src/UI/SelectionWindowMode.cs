using CodeGeneration;

namespace Selection.UI;

/// <summary>
/// Specifies window state.
/// </summary>
[Flags]
[GenerateInteropDataObject]
public enum SelectionWindowMode
{
    /// <summary>
    /// No mode.
    /// </summary>
    None = 0,

    /// <summary>
    /// Image.
    /// </summary>
    Image = 1,

    /// <summary>
    /// Video.
    /// </summary>
    Video = 2,

    /// <summary>
    /// Both Image and Video.
    /// </summary>
    AllInOne = Image | Video
}
