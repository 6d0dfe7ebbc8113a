using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Theming.Model
{
    /// <summary>
    /// Named value of type T inside one ThemeSettings&lt;T&gt;. Tags refer to it by Name.
    /// </summary>
    public class ThemeResource<T> : IThemeResource<T>
    {
        private const string jsonName = "name";
        private const string jsonValue = "value";

        private IThemeSettings<T> _parentThemeSettingCollection;

        #region JSON
        [JsonProperty(PropertyName = jsonName)]
        public string Name { get; set; }

        [JsonProperty(PropertyName = jsonValue)]
        public T Value { get; set; }
        #endregion

        // This is here for access later by theme rebuilder GUI
        [JsonIgnore]
        public System.Collections.Generic.ICollection<IThemeTag<T>> AssociatedTags
        {
            get
            {
                // Matches tags by this resource's name, ordinally. It needs the parent collection,
                // which the JSON constructor leaves unset until
                // AddParentThemeSettingCollectionDependency is called.
                return _parentThemeSettingCollection
                    .Tags.Where(x => string.Equals(x.AssociatedResource, Name))
                    .ToList<IThemeTag<T>>();
            }
        }

        [JsonConstructor]
        public ThemeResource() { }
        
        // The concrete theme settings object must be passed in here so the IThemeResource object knows of its parent pointer
        // IThemeSettings parent pointer is used internally to remove ThemeTags that no longer have any theme resources...
        // hope to refactor out later
        public void AddParentThemeSettingCollectionDependency(IThemeSettings<T> parentThemeSettingCollection)
        {
            _parentThemeSettingCollection = parentThemeSettingCollection ?? throw new ArgumentNullException(nameof(parentThemeSettingCollection));
        }

        public ThemeResource(IThemeSettings<T> parentThemeSettingCollection, string name, T value)
        {
            if (string.IsNullOrEmpty(name)) { throw new ArgumentNullException(jsonName); }
            // default(T) is null only for reference or nullable types, so value types such as
            // Color skip the null check.
            if ((default(T) is null)
                && (value is null)) { throw new ArgumentNullException(jsonValue); }

            _parentThemeSettingCollection = parentThemeSettingCollection ?? throw new ArgumentNullException(nameof(parentThemeSettingCollection));
            Value = value;
            Name = name;
        }
    }
}
