using Theming.Model;

namespace Theming.ViewModels
{
    /// <summary>
    /// A theme resource offered in a combo box, with the label shown for it.
    /// </summary>
    public class ResourceComboBoxItem<T>
    {
        public string StringVal { get; set; }

        public IThemeResource<T> Resource { get; set; }
    }
}
