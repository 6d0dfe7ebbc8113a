/*
 * Lists asset kinds, with a second set prefixed AssetType_ alongside the plain names.
 */
namespace InteropDependencies.AssetLibrary
{
    /// <summary>
    /// The kind of a library or asset-service asset.
    /// </summary>
    public enum AssetType
    {
        /// <summary>
        /// Values are implicit: Unknown is 0 and the default, Undefined is 1 and AssetType_Unknown
        /// is 23, so inserting a member renumbers every later one.
        /// </summary>
        Unknown,
        Undefined,
        Audio,
        Video,
        Image,
        Images,
        Still,
        Screencast,
        Media,
        Media3D,
        Title,
        Callout,
        MotionGraphic,
        Group,
        RecordingGroup,
        Template,
        TemplateGroup,
        Theme,
        Subtitle,
        Pdf,
        Asproj,
        AvembledAsset,
        PresentationAsset,
        AssetType_Unknown,
        AssetType_Audio,
        AssetType_Video,
        AssetType_Image,
        AssetType_Annotation,
        AssetType_Multimedia,
        AssetType_VisualGroup
    }
}
