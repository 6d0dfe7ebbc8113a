namespace WPFCommonFiles.Shortcuts;

/// <summary>
/// Groups shortcuts for display.
/// </summary>
public enum ShortcutCategoryID
{
    AnimationEffects,
    CanvasOptions,
    ProgramOptions,
    ProjectOptions,
    TimelineEditing,
    TimelineNavigation,
    Captions,
    TimelineTrayOptions,
    LibraryOptions
}
