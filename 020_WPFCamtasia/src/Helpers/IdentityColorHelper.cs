/*
 * Looks up the app's identity colors by resource key. Most colors are read from the application's
 * resources on each access. TextColor comes from a common light color dictionary, and
 * DropShadowColor comes from a button-style brush; both dictionaries are loaded once into static
 * fields. LoadColor maps an IdentityColor value to the matching property.
 */
using System.Windows;
using System.Windows.Media;
using NeverTranslateNS;
using WPFCommonFiles.DataTypes;

namespace WPFCamtasia.Helpers
{
    public class IdentityColorHelper
    {
        /// <summary>
        /// Loaded from a component resource URI during static initialization, so a missing assembly
        /// or resource fails the first time the class is used.
        /// </summary>
        private static readonly ResourceDictionary _commonLightColorDictionary = new ResourceDictionary
        {
            Source = new System.Uri(NeverTranslateClass.NeverTranslate("/WPFCommonControls;component/Resources/Themes/CommonLightColorDictionary.xaml"),
                System.UriKind.RelativeOrAbsolute)
        };

        private static readonly ResourceDictionary _buttonStylesDictionary = new ResourceDictionary
        {
            Source = new System.Uri(NeverTranslateClass.NeverTranslate("/Identity-UI-Win;component/ResourceDictionaries/ButtonStyles.xaml"),
                System.UriKind.RelativeOrAbsolute)
        };

        /// <summary>
        /// The value is unboxed directly, so a missing key or a resource of another type throws
        /// instead of returning a default color.
        /// </summary>
        public static Color CamtasiaColor => (Color) Application.Current.Resources[NeverTranslateClass.NeverTranslate("CamtasiaColor")];

        public static Color CamtasiaDarkColor => (Color) Application.Current.Resources[NeverTranslateClass.NeverTranslate("CamtasiaDarkColor")];

        public static Color CamtasiaBrightColor => (Color) Application.Current.Resources[NeverTranslateClass.NeverTranslate("CamtasiaBrightColor")];

        /// <summary>
        /// Read from the private dictionary rather than from Application resources, so an
        /// application-level TextColor entry is never consulted.
        /// </summary>
        public static Color TextColor => (Color) _commonLightColorDictionary[NeverTranslateClass.NeverTranslate("TextColor")];

        public static Color TextBrightColor => (Color) Application.Current.Resources[NeverTranslateClass.NeverTranslate("TextBrightColor")];

        /// <summary>
        /// The resource is cast to SolidColorBrush and its Color is taken; a brush of any other
        /// type fails the cast.
        /// </summary>
        public static Color DropShadowColor => ((SolidColorBrush) _buttonStylesDictionary[NeverTranslateClass.NeverTranslate("Identity.SecondaryButton.Background")]).Color;

        public static Color LoadColor(IdentityColor eID)
        {
            switch (eID)
            {
                case IdentityColor.CamtasiaColor:
                    return CamtasiaColor;
                case IdentityColor.CamtasiaDarkColor:
                    return CamtasiaDarkColor;
                case IdentityColor.CamtasiaBrightColor:
                    return CamtasiaBrightColor;
                case IdentityColor.TextBrightColor:
                    return TextBrightColor;
                case IdentityColor.TextColor:
                    return TextColor;
                case IdentityColor.DropShadowColor:
                    return DropShadowColor;
            }

            // Any value not listed above, including an undefined enum number, falls back to the
            // primary color.
            return CamtasiaColor;
        }
    }
}
