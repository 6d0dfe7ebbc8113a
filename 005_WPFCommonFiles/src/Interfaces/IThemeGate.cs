using System;
using System.Windows.Media;
using ObsaDex.ExtensibilityFramework.Camtasia;

namespace WPFCommonFiles.Interfaces
{
    /// <summary>
    /// Applies themes to the selected media and to the theme preview.
    /// </summary>
    public interface IThemeGate
    {
        void ApplyTheme(string theme);
        bool IsThemeAppliedToSelectedMedia(string theme);
        /// <summary>
        /// Determines if any of the selected media supports themes.
        /// </summary>
        /// <returns>True if any of the selected media supports themes, otherwise false.</returns>
        bool DoesSelectedMediaContainThemableQuickProperties();

        /// <summary>
        /// Raised when a preview thumbnail has loaded, so the view can show it.
        /// </summary>
        event EventHandler<ExtensibilityThumbnailLoadedEventArgs> ThumbnailLoaded;

        void ApplyThemeToThemePreview(string theme);
        /// <summary>
        /// Changes only the preview background and leaves the project as it is.
        /// </summary>
        void ChangeThemePreviewBackgroundColor(Color color);
    }
}
