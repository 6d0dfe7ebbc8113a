/*
 * Builds one view model from a resource-to-display-name map, a theme mapping key such as those in
 * QuickPropertyEditorThemeMappings, and theme mappings.
 */
using System.Collections.Generic;

namespace WPFCommonFiles.Theming;

public interface IQuickPropertyEditorThemeResourcesViewModelFactory
{
    QuickPropertyEditorThemeResourcesViewModel Create(
        Dictionary<string, string> resourceNameToDisplayNameDictionary,
        string quickPropertyThemeMappingKey,
        Dictionary<string, string> themeMappings);
}
