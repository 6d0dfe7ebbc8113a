namespace Theming;

/// <summary>
/// The names of resources and tags for consistency between components
/// </summary>
public static class ResourceAndTagNames
{
    /// <summary>
    /// Components match resources and tags by these exact strings, so changing a value breaks
    /// lookups between them.
    /// </summary>
    public const string Foreground = "foreground-1";
    public const string Background1 = "background-1";
    public const string Background2 = "background-2";
    public const string Accent1 = "accent-1";
    public const string Accent2 = "accent-2";
    public const string AnnotationBackgroundColor = "annotationBackgroundColor";
    public const string Font1 = "font-1";
    public const string Font2 = "font-2";
    public const string Logo1 = "logo-1";
}
