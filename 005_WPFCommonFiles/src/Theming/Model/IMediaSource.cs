namespace Theming.Model;

/// <summary>
/// Implements an interface whose method returns a path to a Media File.
/// </summary>
public interface IMediaSource
{
    /// <summary>
    /// Path of the media file this object refers to.
    /// </summary>
    public string SourcePath { get; set; }
}
