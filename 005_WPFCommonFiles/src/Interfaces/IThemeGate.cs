using System;
using System.Windows.Media;
using InteropDependencies.Thumbnail;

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
        /// The id of the theme applied to the selected media, or a string that is no Guid when none is.
        /// </summary>
        string GetAppliedTheme();
        /// <summary>
        /// Determines if any of the selected media supports themes.
        /// </summary>
        /// <returns>True if any of the selected media supports themes, otherwise false.</returns>
        bool DoesSelectedMediaContainThemableQuickProperties();

        /// <summary>
        /// Raised when a preview thumbnail has loaded, so the view can show it.
        /// </summary>
        event EventHandler<ThumbnailLoadedEventArgs> ThumbnailLoaded;

        void ApplyThemeToThemePreview(string theme);
        /// <summary>
        /// Changes only the preview background and leaves the project as it is.
        /// </summary>
        void ChangeThemePreviewBackgroundColor(Color color);
    }
}
