using System;
using System.Windows;
using WPFCommonFiles.Extensibility;
using ObsaDex.ExtensibilityFramework.Composition;

namespace WPFCamtasia.Converters
{
    /// <summary>
    /// Falls back to glyph templates from extension modules when the base converter finds no
    /// resource for the name.
    /// </summary>
    public class ExtensibleGlyphNameToControlTemplateConverter : GlyphNameToGlyphControlTemplateConverter
    {
        public override object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                return base.Convert(value, targetType, parameter, culture);
            }
            catch (ResourceReferenceKeyNotFoundException)
            {
                // maybe someone's written an extension and didn't know not to shadow our base key
                // So check the extensions.
                var modules = FeatureProvider.Instance.GetModules<IGlyphButtonModule>();
                // The first module whose glyph name matches wins; the value must be a string or
                // the cast throws.
                foreach (var m in modules)
                {
                    if (m.GlyphName == (string)value)
                    {
                        return m.GlyphControlTemplate;
                    }
                }
            }

            // consistent with base class behavior
            return null;
        }
    }
}
