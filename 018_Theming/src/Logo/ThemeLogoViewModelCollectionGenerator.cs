/*
 * Builds one logo view model per logo tag in ThemeTagToUserLabelProvider, in that dictionary's
 * order, pairing each tag with the theme's media resource of the same name and setting the tag's
 * user label. Resources whose source file is not found are removed from the theme, so building the
 * collection can modify the theme. A null theme yields an empty collection.
 */
using System.Collections.ObjectModel;
using System.Linq;
using SharedManagedTypes.SupportedFileExtensions;
using SystemInterface.IO;
using SystemWrapper.IO;
using Theming.Model;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Wrappers;

namespace Theming.Logo
{
    public class ThemeLogoViewModelCollectionGenerator
    {
        public static ObservableCollection<ThemeLogoViewModel> Generate(ITheme theme,ILogoImporter logoImporter,ISupportedFileExtensionFilterBuilder supportedFileExtensionFilterBuilder, IFile file, IPropertiesPanel propertiesGate)
        {
            if (theme != null)
                return CreateThemeLogos(theme, logoImporter,supportedFileExtensionFilterBuilder,file,propertiesGate);

            return new ObservableCollection<ThemeLogoViewModel>();
        }

        private static ObservableCollection<ThemeLogoViewModel> CreateThemeLogos(ITheme theme, ILogoImporter logoImporter, ISupportedFileExtensionFilterBuilder supportedFileExtensionFilterBuilder, IFile file, IPropertiesPanel propertiesGate)
        {
            // Only media resources whose name is a known logo tag are kept; other resources in the
            // theme play no part here.
            var themeLogoResources = theme.GetResources<MediaSource>()
                .Where(tr => ThemeTagToUserLabelProvider.ThemeLogoResourceTagToUserLabels.ContainsKey(tr.Name)).ToList();
            var observableCollection = new ObservableCollection<ThemeLogoViewModel>();
            foreach (var label in ThemeTagToUserLabelProvider.ThemeLogoResourceTagToUserLabels)
            {
                var resource = themeLogoResources.FirstOrDefault(tc => tc.Name == label.Key);
                // The null-conditional chain turns a missing resource or a missing value into a
                // null path. Whenever Exists reports false, the resource is removed from the theme
                // and the view model is built with no resource, giving an empty slot.
                if (!file.Exists(resource?.Value?.SourcePath))
                {
                    theme.RemoveResource(resource);
                    resource = null;
                }
                ThemeLogoViewModel themeLogoViewModel = new ThemeLogoViewModel(label.Key, theme, resource,
                    new OpenFileDialogWrapper(), logoImporter, new DirectoryWrap(),file,supportedFileExtensionFilterBuilder,propertiesGate)
                { Label = label.Value };
                observableCollection.Add(themeLogoViewModel);
            }
            return observableCollection;
        }
    }
}
