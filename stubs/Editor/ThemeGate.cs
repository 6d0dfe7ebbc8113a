// Stand-in for the native engine's theme gate: it renders no theme preview and holds no media; it
// keeps the theme last applied, the theme shown in the theme manager's preview and that preview's
// background color. It carries WPF types, so the engine makes it on first use.
using System;
using System.Windows.Media;
using InteropDependencies.Thumbnail;
using WPFCommonFiles.Interfaces;

namespace Editor
{
    public class ThemeGate : IThemeGate
    {
        public event EventHandler<ThumbnailLoadedEventArgs> ThumbnailLoaded;

        public string AppliedTheme { get; private set; } = string.Empty;

        public string PreviewTheme { get; private set; } = string.Empty;

        public Color PreviewBackgroundColor { get; private set; }

        public void ApplyTheme(string theme) => AppliedTheme = theme ?? string.Empty;

        public bool IsThemeAppliedToSelectedMedia(string theme) => false;

        public string GetAppliedTheme() => AppliedTheme;

        public bool DoesSelectedMediaContainThemableQuickProperties() => false;

        public void ApplyThemeToThemePreview(string theme) => PreviewTheme = theme ?? string.Empty;

        public void ChangeThemePreviewBackgroundColor(Color color) => PreviewBackgroundColor = color;
    }
}
