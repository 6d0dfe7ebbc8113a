/*
 * Builds one logo view model per entry in the logo tag-to-label map, pairing each tag with the
 * theme's matching media resource. As a side effect, it removes from the theme itself any resource
 * whose source file is missing. Each view model gets its own open-file dialog wrapper, plus the
 * shared importer, file, extension and properties-panel services.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Theming.Model;
using WPFSharedFiles.Dialogs;
using Prism.Services.Dialogs;
using SharedManagedTypes.SupportedFileExtensions;
using SystemInterface.IO;
using InteropDependencies.PropertiesPanel;
using IPropertiesPanel = WPFCommonFiles.Interfaces.IPropertiesPanel;

namespace Theming.Logo
{
    public static class ThemeLogoViewModelCollectionGenerator
    {
        public static ObservableCollection<ThemeLogoViewModel> Generate(ITheme theme, ILogoImporter logoImporter, ISupportedFileExtensionChecker supportedFileExtensionChecker, ISupportedFileExtensionFilterBuilder supportedFileExtensionFilterBuilder, IFile file, IPropertiesPanel propertiesGate)
        {
            if (theme == null)
                return new ObservableCollection<ThemeLogoViewModel>();

            // ToList takes a snapshot of the filtered resources before the loop removes any of
            // them from the theme.
            var themeLogoResources = theme.GetResources<MediaSource>().Where(tr => ThemeTagToUserLabelProvider.ThemeLogoResourceTagToUserLabels.ContainsKey(tr.Name)).ToList();

            var themeLogoViewModels = new ObservableCollection<ThemeLogoViewModel>();
            foreach (var label in ThemeTagToUserLabelProvider.ThemeLogoResourceTagToUserLabels)
            {
                var themeResource = themeLogoResources.FirstOrDefault(tc => tc.Name == label.Key);

                // A resource whose source file does not exist is removed from the theme, and its
                // view model is then built as if the tag had no resource.
                if (!file.Exists(themeResource?.Value?.SourcePath))
                {
                    theme.RemoveResource(themeResource);
                    themeResource = null;
                }

                var themeLogoViewModel = new ThemeLogoViewModel(label.Key, theme, themeResource,
                    new OpenFileDialogWrapper(), logoImporter, file, supportedFileExtensionChecker,
                    supportedFileExtensionFilterBuilder, propertiesGate)
                    {Label = label.Value};
                themeLogoViewModels.Add(themeLogoViewModel);
            }
            return themeLogoViewModels;
        }
    }
}
