/*
 * Builds ITheme objects. Every path goes through the internal CreateTheme, which gives the new
 * Theme three empty setting groups for colors, fonts and media and then registers them, so the
 * generic resource and tag calls work right away. The public CreateTheme stamps a fresh Guid and
 * the current ThemeModelVersion, while CreateEmptyTheme uses Guid.Empty and an empty name.
 * CreateDefaultTheme and CreateRandomTheme fill a new theme with four named colors, an accent tag
 * and a font, and the default theme also gets a logo through the injected importer.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Media;

namespace Theming.Model
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Aesthetics", "IDE0060:Remove unused parameter", Justification = "Temporary look at DevX for the Production path")]
    public class ThemeFactory : IThemeFactory
    {
        private readonly Logo.ILogoImporter _logoImporter;

        public ThemeFactory(Logo.ILogoImporter logoImporter)
        {
            _logoImporter = logoImporter ?? throw new ArgumentNullException(nameof(logoImporter));
        }

        public ITheme CreateTheme(string name)
        {
            var modelVersion = ThemeModelVersion.ModelVersion.ToString();
            var themeId = Guid.NewGuid();
            return CreateTheme(themeId, modelVersion, name);
        }

        /// <summary>
        /// The groups are assigned in the initializer before registration, because
        /// AddKnownSettingsToThemeSettingsList registers the objects the properties hold at that
        /// moment.
        /// </summary>
        internal ITheme CreateTheme(Guid id, string version, string name)
        {
            var newTheme = new Theme(id, version, name)
            {
                ColorSettings = new ThemeSettings<System.Windows.Media.Color>(new System.Collections.Generic.List<IThemeResource<System.Windows.Media.Color>>(), new System.Collections.Generic.List<IThemeTagInternal<System.Windows.Media.Color>>()),
                FontSettings = new ThemeSettings<ThemeTextAttributeList>(new System.Collections.Generic.List<IThemeResource<ThemeTextAttributeList>>(), new System.Collections.Generic.List<IThemeTagInternal<ThemeTextAttributeList>>()),
                MediaSettings = new ThemeSettings<MediaSource>(new System.Collections.Generic.List<IThemeResource<MediaSource>>(), new System.Collections.Generic.List<IThemeTagInternal<MediaSource>>())
            };

            newTheme.AddKnownSettingsToThemeSettingsList();

            return newTheme;
        }

        /// <summary>
        /// The logo step is async void and returns to this method at its first await that does not
        /// complete at once. The returned theme may therefore not yet hold "logo-1", which is added
        /// later and raises ResourceModified then.
        /// </summary>
        public ITheme CreateDefaultTheme(string mediaFolderForTheming)
        {
            var defaultTheme = CreateTheme(WPFElementsRes.Properties.Resources.IDS_Theme_DefaultName);
            AddColorResourcesToDefaultTheme(defaultTheme);
            AddFontResourceToDefaultTheme(defaultTheme);
            AddLogoResourceToDefaultTheme(defaultTheme, mediaFolderForTheming);
            return defaultTheme;
        }

        private void AddColorResourcesToDefaultTheme(ITheme defaultTheme)
        {
            // ConvertFromString returns object, hence the cast to Color.
            _ = defaultTheme.AddResource<System.Windows.Media.Color>((System.Windows.Media.Color)(System.Windows.Media.ColorConverter.ConvertFromString("#FFD8DEE3")), "foreground-1");
            _ = defaultTheme.AddResource<System.Windows.Media.Color>((System.Windows.Media.Color)(System.Windows.Media.ColorConverter.ConvertFromString("#FF23282F")), "background-1");
            _ = defaultTheme.AddResource<System.Windows.Media.Color>((System.Windows.Media.Color)(System.Windows.Media.ColorConverter.ConvertFromString("#FF363E45")), "background-2");
            // The accent resource is kept so the tag below can point at it; AddTag rejects a null
            // resource.
            var accentColorResource = defaultTheme.AddResource<System.Windows.Media.Color>((System.Windows.Media.Color)(System.Windows.Media.ColorConverter.ConvertFromString("#FF739922")), "accent-1");
            _ = defaultTheme.AddTag<System.Windows.Media.Color>("annotationBackgroundColor", accentColorResource);
        }

        private void AddFontResourceToDefaultTheme(ITheme defaultTheme)
        {
            var fontAttributes = new ThemeTextAttributeList
            {
                FontName = "Montserrat",     // Work around because they didn't want to change how PowerStamp uses fonts
            };
            _ = defaultTheme.AddResource<ThemeTextAttributeList>(fontAttributes, "font-1");
        }

        /// <summary>
        /// The media file is copied into the theming directory first, and the resource stores the
        /// path the importer returns, not the source path. Only LogoFailedToBeAddedException is
        /// caught; any other exception escapes this async void method and cannot be caught by
        /// CreateDefaultTheme.
        /// </summary>
        private async void AddLogoResourceToDefaultTheme(ITheme defaultTheme, string mediaFolderForTheming)
        {
            var logoPath = Path.Combine(mediaFolderForTheming, "ThemeEditorDemoIcon_128.png");
            try
            {
                var mediPathOfLogo = await _logoImporter.CopyLogoToThemingDirectoryAsync(logoPath);
                _ = defaultTheme.AddResource(new MediaSource(mediPathOfLogo), "logo-1");

            }
            catch (Logo.LogoFailedToBeAddedException) { } // it's a default theme; it doesn't really matter if the default logo doesn't exist
        }



        #region Why Dev wants these...
        /// <summary>
        /// Uses the same resource and tag names as the default theme, with each color taken from
        /// the generator obtained for that name; no logo is added.
        /// </summary>
        public ITheme CreateRandomTheme(string name)
        {
            var newTheme = CreateTheme(name);

            var foregroundColor = ColorGenerator.GetGenerator("foreground-1").GenerateColor();
            _ = newTheme.AddResource(foregroundColor, "foreground-1");

            var backgroundColor1 = ColorGenerator.GetGenerator("background-1").GenerateColor();
            _ = newTheme.AddResource(backgroundColor1, "background-1");

            var backgroundColor2 = ColorGenerator.GetGenerator("background-2").GenerateColor();
            _ = newTheme.AddResource(backgroundColor2, "background-2");

            var accentColor = ColorGenerator.GetGenerator("accent-1").GenerateColor();
            var accentColorResource = newTheme.AddResource(accentColor, "accent-1");
            _ = newTheme.AddTag("annotationBackgroundColor", accentColorResource);

            var font = new ThemeTextAttributeList
            {
                FontName = "Montserrat", // Work around because they didn't want to change how PowerStamp uses fonts
            };
            _ = newTheme.AddResource(font, "font-1");

            return newTheme;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Reliability", "CA2000:Dispose objects before losing scope", Justification = "CreateTheme() should be reworked.")]
        public ITheme CreateEmptyTheme()
        {
            var modelVersion = ThemeModelVersion.ModelVersion.ToString();
            var emptyId = Guid.Empty;
            // An empty name passes Theme's check, which rejects only null, and is stored under the
            // current UI culture.
            return CreateTheme(emptyId, modelVersion, string.Empty);
        }
        #endregion
    }
}
