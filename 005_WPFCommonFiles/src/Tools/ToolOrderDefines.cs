using System;

namespace WPFCommonFiles.Tools
{
  public static class ToolOrderDefines
  {
    public const string ToolOrderFolder = "ToolOrder";
    public const string ToolOrderFile = "ToolOrder.json";
    /// <summary>
    /// The default panel order. This array is shared by reference with every new ToolOrderData, so
    /// changing an element of one instance's order in place changes the default too.
    /// </summary>
    public static readonly WPFCommonFiles.DataTypes.ToolMode[] DefaultToolOrder = { WPFCommonFiles.DataTypes.ToolMode.Media, WPFCommonFiles.DataTypes.ToolMode.Annotations, WPFCommonFiles.DataTypes.ToolMode.Animations, WPFCommonFiles.DataTypes.ToolMode.Library, WPFCommonFiles.DataTypes.ToolMode.Behaviors, WPFCommonFiles.DataTypes.ToolMode.Transitions, WPFCommonFiles.DataTypes.ToolMode.Captions, WPFCommonFiles.DataTypes.ToolMode.VisualEffects, WPFCommonFiles.DataTypes.ToolMode.AudioEffects, WPFCommonFiles.DataTypes.ToolMode.ClickSounds, WPFCommonFiles.DataTypes.ToolMode.CursorEffects, WPFCommonFiles.DataTypes.ToolMode.Voiceover, WPFCommonFiles.DataTypes.ToolMode.Video };

    /// <summary>
    /// A new Version instance is built on each read, so compare with equality, not by reference.
    /// </summary>
    public static Version Version => new Version(1, 0, 0);
  }
}
