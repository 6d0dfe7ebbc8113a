namespace WPFCommonFiles.UserContent;

/// <summary>
/// An entry of the recent projects or templates lists.
/// </summary>
public class FilePathData
{
}
