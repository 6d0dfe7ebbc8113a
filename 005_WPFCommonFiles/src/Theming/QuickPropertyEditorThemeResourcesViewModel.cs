using System.Collections.Generic;
using WPFCommonViewModel.ViewModel;

namespace WPFCommonFiles.Theming;

/// <summary>
/// The theme resource chosen for one theme mapping key of a quick property, out of the resources
/// offered by their display names.
/// </summary>
public class QuickPropertyEditorThemeResourcesViewModel : ViewModelBase
{
    private string _selectedResourceName;

    /// <summary>
    /// The key starts on the resource the theme mappings give it, if any.
    /// </summary>
    public QuickPropertyEditorThemeResourcesViewModel(Dictionary<string, string> resourceNameToDisplayNameDictionary,
        string quickPropertyThemeMappingKey, Dictionary<string, string> themeMappings)
    {
        ResourceNameToDisplayName = resourceNameToDisplayNameDictionary;
        ThemeMappingKey = quickPropertyThemeMappingKey;
        themeMappings.TryGetValue(quickPropertyThemeMappingKey, out _selectedResourceName);
    }

    public Dictionary<string, string> ResourceNameToDisplayName { get; }

    public string ThemeMappingKey { get; }

    public string SelectedResourceName
    {
        get => _selectedResourceName;
        set => SetProperty(ref _selectedResourceName, value);
    }

    public KeyValuePair<string, string> GetThemeMapping()
    {
        return new KeyValuePair<string, string>(ThemeMappingKey, SelectedResourceName);
    }
}
