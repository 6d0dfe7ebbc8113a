using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Theming.Model
{
    // IThemeSettings<T> is retrieved via ITheme which guarantees the AddParentThemeSettingCollectionDependency function gets called for items we care about
    // The IThemeResource public interface hides that function anyway to make sure consumers don't have to care about the access
    public class ThemeSettings<T> : IThemeSettings<T>, IThemeSettings
    {
        private const string jsonResources = "resources";
        private const string jsonTags = "tags";

        /// <summary>
        /// Items are declared as interfaces, so each one is read through the converter as
        /// ThemeResource&lt;T&gt;, the open type closed over this T.
        /// </summary>
        [JsonProperty(PropertyName = jsonResources, ItemConverterType = typeof(Theming.Model.JsonConversion.InterfaceToConcreteGenericJsonConverter), ItemConverterParameters = new object[] { typeof(ThemeResource<>) })]
        public ICollection<IThemeResource<T>> Resources { get; private set; }

        [JsonProperty(PropertyName = jsonTags, ItemConverterType = typeof(Theming.Model.JsonConversion.InterfaceToConcreteGenericJsonConverter), ItemConverterParameters = new object[] { typeof(ThemeTag<>) })]
        public ICollection<IThemeTagInternal<T>> Tags { get; private set; }

        /// <summary>
        /// Leaves both collections null until the JSON reader assigns them. A document without
        /// "tags" keeps Tags null.
        /// </summary>
        [JsonConstructor]
        public ThemeSettings() { }
        public ThemeSettings(ICollection<IThemeResource<T>> resources, ICollection<IThemeTagInternal<T>> tags)
        {
            // The exception's parameter name is the JSON key rather than the argument name.
            Resources = resources ?? throw new ArgumentNullException(jsonResources);
            Tags = tags ?? throw new ArgumentNullException(jsonTags);
        }
    }
}
