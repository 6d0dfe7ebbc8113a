/*
 * Shared constants for the tool order file: its folder and file name, the default order of the 13
 * tool modes, and the format version 1.0.0. The repository uses that version as the expected
 * version when reading the file.
 */
using System;

namespace WPFCommonFiles.Tools
{
  public static class ToolOrderDefines
  {
    public const string ToolOrderFolder = "ToolOrder";
    public const string ToolOrderFile = "ToolOrder.json";
    public static readonly InteropDependencies.ToolMode[] DefaultToolOrder = { InteropDependencies.ToolMode.Media, InteropDependencies.ToolMode.Annotations, InteropDependencies.ToolMode.Animations, InteropDependencies.ToolMode.Library, InteropDependencies.ToolMode.Behaviors, InteropDependencies.ToolMode.Transitions, InteropDependencies.ToolMode.Captions, InteropDependencies.ToolMode.VisualEffects, InteropDependencies.ToolMode.AudioEffects, InteropDependencies.ToolMode.ClickSounds, InteropDependencies.ToolMode.CursorEffects, InteropDependencies.ToolMode.Voiceover, InteropDependencies.ToolMode.Video };

    /// <summary>
    /// Returns a new Version object on each access. Comparisons must use Version equality, which
    /// compares by value, not by reference.
    /// </summary>
    public static Version Version => new Version(1, 0, 0);
  }
}
