/*
 * Category identifiers; AnimationAndEffects is zero and the default, and inserting a member shifts
 * the numbers of every member after it.
 */
namespace WPFCommonFiles.Shortcuts;

public enum ShortcutCategoryID
{
    AnimationAndEffects,
    CanvasOptions,
    ProgramOptions,
    ProjectOptions,
    TimelineEditing,
    TimelineNavigation,
    Captions,
    TimelineTrayOptions,
    LibraryOptions,
    File,
    Edit,
    View,
    Project,
    Clip,
    Timeline,
    Production,
    Quiz_Survey,
    Recording
}
