namespace ObsaDex.Luma.CSRenderLib;

/// <summary>
/// Localized texts that a preview service draws into frames.
/// </summary>
public class LocalizedResourceProvider
{
    /// <summary>
    /// The line drawn under a placeholder media.
    /// </summary>
    public string LocalizedPlaceholderMediaSubText { get; set; }
}
