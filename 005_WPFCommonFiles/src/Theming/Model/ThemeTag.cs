using System;
using System.Linq;
using Newtonsoft.Json;

namespace Theming.Model
{
    /// <summary>
    /// Links a tag text to a resource by name within the same ThemeSettings&lt;T&gt;, so renaming
    /// or removing the resource breaks the link.
    /// </summary>
    public class ThemeTag<T> : IThemeTagInternal<T>, IThemeTag<T>
    {
        #region JSON variables
        private const string jsonTag = "tag";
        private const string jsonAssociatedResource = "associatedResource";
        #endregion

        #region JSON
        [JsonProperty(PropertyName = jsonTag)]
        public string Tag { get; set; }

        [JsonProperty(PropertyName = jsonAssociatedResource)]
        public string AssociatedResource { get; set; } // Storing these strings instead of actual references to potentially multiple different instances of the resource that represents it
        #endregion

        [JsonIgnore]
        public IThemeResource<T> ReferencedResource
        {
            get
            {
                // Yields null when no resource has the stored name, including when
                // AssociatedResource is empty.
                return _parentThemeSettingCollection
                    .Resources.Where(x => x.Name == AssociatedResource)
                    .FirstOrDefault();
            }
            set
            {
                // Null clears the link to an empty name, so the getter returns null afterwards.
                if (value is null)
                {
                   AssociatedResource = String.Empty;
                }
                else
                {
                    // Membership is checked by name only.
                    if (_parentThemeSettingCollection.Resources.Any(x => x.Name == value.Name))
                    {
                        AssociatedResource = value.Name;
                    }
                    else
                    {
                        throw new ArgumentException("Attempting to set a referenced resource to a resource that is not in the same ThemeSettings as the tag");
                    }
                }
            }
        }

        /// <summary>
        /// Set by the constructors or by AddParentThemeSettingCollectionDependency. Tags made by
        /// the JSON constructor have none until that call, and ReferencedResource needs it.
        /// </summary>
        private IThemeSettings<T> _parentThemeSettingCollection;

        // The concrete theme settings object must be passed in here so the IThemeTag object knows of its parent pointer
        // IThemeSettings parent pointer is used internally to remove ThemeTags that no longer have any theme resources...
        // hope to refactor out later
        public void AddParentThemeSettingCollectionDependency(IThemeSettings<T> parentThemeSettingCollection)
        {
            _parentThemeSettingCollection = parentThemeSettingCollection ?? throw new ArgumentNullException(nameof(parentThemeSettingCollection));
        }

        [JsonConstructor]
        public ThemeTag() { }

        private ThemeTag(IThemeSettings<T> parentThemeSettingCollection, string tag)
        {
            // Validates the tag text and parent but leaves AssociatedResource unset, which the
            // public overloads then fill.
            if(string.IsNullOrEmpty(tag)) { throw new ArgumentNullException(jsonTag); }

            _parentThemeSettingCollection = parentThemeSettingCollection ?? throw new ArgumentNullException(nameof(parentThemeSettingCollection));
            Tag = tag;
        }

        // to add a tag, we have to know that the IThemeResource is part of this ThemeSettings (that's true by design, just checking both input types)
        // proper user experience might be to add a special listing, like QT does?
        public ThemeTag(IThemeSettings<T> parentThemeSettingCollection, string tag, IThemeResource<T> themeResource) : this(parentThemeSettingCollection, tag)
        {
            // Only the resource's name is stored. Later lookups return whichever resource in the
            // parent currently has that name.
            if (themeResource is null) { throw new ArgumentNullException(nameof(themeResource)); }
            AssociatedResource = themeResource.Name;
        }

        public ThemeTag(IThemeSettings<T> parentThemeSettingCollection, string tag, string resourceName) : this(parentThemeSettingCollection, tag)
        {
            // The name must already exist in the parent. This is checked only here, at
            // construction.
            if (string.IsNullOrEmpty(resourceName)) { throw new ArgumentNullException(nameof(resourceName)); }

            // also, need to verify an IThemeResource with that name really exists
            if (_parentThemeSettingCollection.Resources.Any(x => string.Equals(x.Name, resourceName)))
            {
                AssociatedResource = resourceName;
            }
            else
            {
                throw new ArgumentException("An object with this name does not exist");
            }
        }
    }
}
