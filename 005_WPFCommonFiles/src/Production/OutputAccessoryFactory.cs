/*
 * Builds the accessory view models offered as export choices: the local-file exporter, batch, and
 * one entry per plugin. Each call returns a new object. Only the exporter entry renders its own
 * icon, which it does by loading a glyph template from a XAML resource dictionary and drawing it
 * through the injected bitmap service.
 */
using NeverTranslateNS;
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using WPFCommonFiles.Services;
using WPFElementsRes.Properties;
using WPFSharedFiles;

namespace WPFCommonFiles.Production
{
    public class OutputAccessoryFactory : IOutputAccessoryFactory
    {
        private readonly IBitmapService _bitmapService;

        public OutputAccessoryFactory(IBitmapService bitmapService)
        {
            // The bitmap service is required because CreateExporterAccessory renders through it,
            // so a null fails here rather than on first use.
            _bitmapService = bitmapService ?? throw new ArgumentNullException(nameof(bitmapService));
        }

        public AccessoryViewModel CreateExporterAccessory()
        {
            var resources = new ResourceDictionary
            {
                Source = new Uri(NeverTranslateClass.NeverTranslate("pack://application:,,,/WPFCommonFiles;component/Resources/EditorGlyphDictionary.xaml"), UriKind.Absolute)
            };

            // The dictionary is loaded again on every call; the value under this key must be a
            // ControlTemplate or the cast throws.
            var control = (ControlTemplate)resources[NeverTranslateClass.NeverTranslate("LocalExportGlyph")];
            // The glyph is rendered once at 24x24 and converted to a GDI Bitmap, and that one
            // instance serves as both Icon and SmallIcon.
            var bitmap = ImageConversionHelper.ImageSourceToGDI(_bitmapService.BitmapSourceFromControlTemplate(control, new System.Windows.Size(24, 24)));
            return new AccessoryViewModel()
            {
                Title = Resources.IDS_Menu_Local_File,
                Description = Resources.IDS_Menu_Local_File_Export_Description,
                Icon = bitmap,
                SmallIcon = bitmap,
                AccessoryType = AccessoryType.Exporter,
                AutomationId = NeverTranslateClass.NeverTranslate("t-ExportOptionExporter")
            };
        }

        public AccessoryViewModel CreateBatchAccessory()
        {
            // Batch gets only a title and a type; Icon stays null and AutomationId keeps its empty
            // default.
            return new AccessoryViewModel()
            {
                Title = Resources.IDS_Menu_Batch,
                AccessoryType = AccessoryType.Batch
            };
        }

        public AccessoryViewModel CreatePluginAccessory(string pluginName, Bitmap pluginIcon)
        {
            // AutomationId is the plugin name with a t- prefix, so a plugin named Uploader gives
            // t-Uploader.
            return new AccessoryViewModel()
            {
                Title = pluginName,
                Icon = pluginIcon,
                SmallIcon = pluginIcon,
                AccessoryType = AccessoryType.Plugin,
                AutomationId = NeverTranslateClass.NeverTranslate("t-" + pluginName)
            };
        }
    }
}
