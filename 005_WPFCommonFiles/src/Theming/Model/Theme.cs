/*
 * Holds one theme: an id, a parsed version, a name kept per UI culture, and three typed setting
 * groups for colors, fonts and media, each a ThemeSettings<T> of named resources and tags. The
 * generic members find a group by asking the ThemeSettings list for the first IThemeSettings<T>.
 * AddKnownSettingsToThemeSettingsList must therefore run after the three group properties are set,
 * or every generic call throws ArgumentException. Settings access is serialized on one lock object
 * and the name dictionary on another. Resource changes raise ResourceModified and tag changes
 * raise TagModified, both while the settings lock is held.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using Theming.Model.JsonConversion;

namespace Theming.Model
{
    public class Theme : IThemeInternal, ITheme
    {
        #region JSON Names
        /// <summary>
        /// These are the JSON property names of the serialized members; the version and name
        /// constants are also used as parameter names in the argument exceptions below.
        /// </summary>
        private const string jsonName = "name";
        private const string jsonId = "id";
        private const string jsonVersion = "version";
        private const string jsonColorSettings = "colorSettings";
        private const string jsonFontSettings = "fontSettings";
        private const string jsonMediaSettings = "mediaSettings";
        #endregion

        /// <summary>
        /// The Name getter falls back to this culture when the current UI culture has no entry.
        /// </summary>
        private const string en_US = "en-US";

        #region JSON Serialized properties
        [Newtonsoft.Json.JsonProperty(PropertyName = jsonId)]
        public Guid Id { get; set; }

        [Newtonsoft.Json.JsonProperty(PropertyName = jsonVersion)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.VersionConverter))]
        public Version ThemeVersion { get; set; }

        /// <summary>
        /// The property is declared as the interface; the converter attribute closes
        /// ThemeSettings&lt;&gt; over Color so Newtonsoft can build a concrete object. FontSettings
        /// and MediaSettings below work the same way.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = jsonColorSettings)]
        [Newtonsoft.Json.JsonConverter(typeof(InterfaceToConcreteGenericJsonConverter), typeof(ThemeSettings<>))]
        internal IThemeSettings<System.Windows.Media.Color> ColorSettings { get; set; }

        [Newtonsoft.Json.JsonProperty(PropertyName = jsonFontSettings)]
        [Newtonsoft.Json.JsonConverter(typeof(InterfaceToConcreteGenericJsonConverter), typeof(ThemeSettings<>))]
        internal IThemeSettings<ThemeTextAttributeList> FontSettings { get; set; }

        [Newtonsoft.Json.JsonProperty(PropertyName = jsonMediaSettings)]
        [Newtonsoft.Json.JsonConverter(typeof(InterfaceToConcreteGenericJsonConverter), typeof(ThemeSettings<>))]
        internal IThemeSettings<MediaSource> MediaSettings { get; set; }
        #endregion

        #region Constructor
        /// <summary>
        /// Parameterless constructor exists only for de-serialization
        /// Use the other constructor for construction
        /// </summary>
        [Newtonsoft.Json.JsonConstructor]
        public Theme()
        {
            // Each group gets empty lists, so a theme whose JSON lacks a settings key still has a
            // group. These objects are not yet in the ThemeSettings list, so
            // AddKnownSettingsToThemeSettingsList has to be called after deserialization before
            // any generic member is used.
            ColorSettings = new ThemeSettings<System.Windows.Media.Color>(new List<IThemeResource<System.Windows.Media.Color>>(), new List<IThemeTagInternal<System.Windows.Media.Color>>());
            FontSettings = new ThemeSettings<ThemeTextAttributeList>(new List<IThemeResource<ThemeTextAttributeList>>(), new List<IThemeTagInternal<ThemeTextAttributeList>>());
            MediaSettings = new ThemeSettings<MediaSource>(new List<IThemeResource<MediaSource>>(), new List<IThemeTagInternal<MediaSource>>());
        }

        /// <summary>
        /// The version is checked and parsed: for example, "0.0.1" becomes Version 0.0.1, "abc"
        /// throws ArgumentException, and null or "" throws ArgumentNullException. The three setting
        /// groups are left null, so callers such as ThemeFactory assign them and then register
        /// them.
        /// </summary>
        public Theme(in Guid id, string version)
        {
            if (string.IsNullOrEmpty(version)) { throw new ArgumentNullException(jsonVersion); }
            Id = id;

            if (Version.TryParse(version, out Version newVersion))
            {
                ThemeVersion = newVersion;
            }
            else
            {
                throw new ArgumentException("The version failed to parse correctly");
            }
        }

        public Theme(in Guid id, string version, Dictionary<string, string> nameDictionary) : this(id, version)
        {
            // The caller's dictionary instance itself is kept; null and empty dictionaries are
            // rejected.
            if (nameDictionary is null) { throw new ArgumentNullException(nameof(nameDictionary)); }
            else if (!nameDictionary.Any()) { throw new ArgumentException("The name dictionary is empty"); }
            NameDictionary = nameDictionary;
        }

        public Theme(in Guid id, string version, string name) : this(id, version)
        {
            // The Name setter then stores the name under the current UI culture. An empty string
            // is accepted; only null is rejected.
            NameDictionary = new Dictionary<string, string>();
            Name = name ?? throw new ArgumentNullException(jsonName);
        }

        // Used mostly for the ThemesStorageModel's conversion from any JSON file to a valid ITheme object
        public Theme(in Guid id, Version version, Dictionary<string, string> nameDictionary)
        {
            // No validation is done here: a null version or dictionary is stored as given. Copy
            // uses this overload to pass an already parsed Version.
            Id = id;
            ThemeVersion = version;
            NameDictionary = nameDictionary;
        }
        #endregion

        #region DeepCopy
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Reliability", "CA2000:Dispose objects before losing scope", Justification = "Not necessary here")]
        public ITheme Copy()
        {
            // The copy gets its own dictionary and fresh empty groups, which are registered before
            // resources and then tags are added, since AddTag needs the resource to exist in the
            // copy. Assigning Name clears the copied dictionary, so the copy ends up with one
            // entry: the name resolved for the current UI culture, stored under that culture.
            var copyTheme = new Theme(Id, ThemeVersion, new Dictionary<string, string>(NameDictionary))
            {
                Name = Name,
                ColorSettings = new ThemeSettings<System.Windows.Media.Color>(new List<IThemeResource<System.Windows.Media.Color>>(), new List<IThemeTagInternal<System.Windows.Media.Color>>()),
                FontSettings = new ThemeSettings<ThemeTextAttributeList>(new List<IThemeResource<ThemeTextAttributeList>>(), new List<IThemeTagInternal<ThemeTextAttributeList>>()),
                MediaSettings = new ThemeSettings<MediaSource>(new List<IThemeResource<MediaSource>>(), new List<IThemeTagInternal<MediaSource>>())
            };
            copyTheme.AddKnownSettingsToThemeSettingsList();

            // Values are passed on under the same names. The copy has no subscribers yet, so the
            // events it raises here reach no one.
            foreach (var resource in GetResources<System.Windows.Media.Color>())
            {
                _ = copyTheme.AddResource<System.Windows.Media.Color>(resource.Value, resource.Name);
            }
            foreach (var resource in GetResources<ThemeTextAttributeList>())
            {
                _ = copyTheme.AddResource<ThemeTextAttributeList>(resource.Value, resource.Name);
            }
            foreach (var resource in GetResources<MediaSource>())
            {
                _ = copyTheme.AddResource<MediaSource>(resource.Value, resource.Name);
            }
            foreach (var tag in GetTags<System.Windows.Media.Color>())
            {
                // Tags refer to resources by name, so the copy's resource is matched on Name. A tag
                // whose resource was removed is left out of the copy.
                if (tag.ReferencedResource is null) { continue; }
                var associatedResource = copyTheme.GetResources<System.Windows.Media.Color>().FirstOrDefault(r => r.Name == tag.ReferencedResource.Name);
                _ = copyTheme.AddTag<System.Windows.Media.Color>(tag.Tag, associatedResource);
            }
            foreach (var tag in GetTags<ThemeTextAttributeList>())
            {
                if (tag.ReferencedResource is null) { continue; }
                var associatedResource = copyTheme.GetResources<ThemeTextAttributeList>().FirstOrDefault(r => r.Name == tag.ReferencedResource.Name);
                _ = copyTheme.AddTag<ThemeTextAttributeList>(tag.Tag, associatedResource);
            }
            foreach (var tag in GetTags<MediaSource>())
            {
                if (tag.ReferencedResource is null) { continue; }
                var associatedResource = copyTheme.GetResources<MediaSource>().FirstOrDefault(r => r.Name == tag.ReferencedResource.Name);
                _ = copyTheme.AddTag<MediaSource>(tag.Tag, associatedResource);
            }

            return copyTheme;
        }
        #endregion
        /// <summary>
        /// Registers the objects the three group properties hold at call time; groups assigned
        /// later are not seen. Calling it twice adds them again, and lookups keep using the first
        /// match of each type.
        /// </summary>
        public void AddKnownSettingsToThemeSettingsList()
        {
            lock (_settingsSyncObject)
            {
                ThemeSettings.Add(ColorSettings);
                ThemeSettings.Add(FontSettings);
                ThemeSettings.Add(MediaSettings);
            }
        }
        /// <summary>
        /// Returns the first registered group implementing IThemeSettings&lt;T&gt;, or null for a T
        /// with no group, which callers turn into ArgumentException. The lock is re-entrant, so
        /// calling this from inside another locked member does not block.
        /// </summary>
        private IThemeSettings<T> GetThemeSettingCollection<T>()
        {
            lock (_settingsSyncObject)
            {
                return ThemeSettings.OfType<IThemeSettings<T>>().FirstOrDefault();
            }
        }


        #region IThemeResource members

        // This is temporary data and doesn't need to be serialized
        [Newtonsoft.Json.JsonIgnore]
        public ICollection<IThemeSettings> ThemeSettings { get; } = new List<IThemeSettings>();

        /// <summary>
        /// Guards the ThemeSettings list and the resources and tags in it. Events are raised while
        /// it is held, so other threads calling into the theme wait until the handlers finish.
        /// </summary>
        private readonly object _settingsSyncObject = new object();

        public ICollection<IThemeResource<T>> GetResources<T>()
        {
            lock (_settingsSyncObject)
            {
                var themeSetting = GetThemeSettingCollection<T>();
                if (themeSetting is null)
                {
                    throw new ArgumentException("Requesting a type that the theme does not support");
                }

                // Returns a new list, so adding to or removing from the result does not change the
                // theme.
                return themeSetting.Resources.OfType<IThemeResource<T>>().ToList();
            }
        }

        public event EventHandler ResourceModified;

        /// <summary>
        /// Names are unique within one group and compared with ordinal, case-sensitive
        /// string.Equals, so "Accent-1" and "accent-1" can coexist, and different groups may reuse
        /// a name. A null or empty name is rejected by the ThemeResource constructor.
        /// </summary>
        public IThemeResource<T> AddResource<T>(T resource, string name)
        {
            lock (_settingsSyncObject)
            {
                if (resource is null) { throw new ArgumentNullException(nameof(resource)); }

                var themeSetting = GetThemeSettingCollection<T>();
                if (themeSetting is null)
                {
                    throw new ArgumentException("The type attempted is unsupported by this theme");
                }
                if (themeSetting.Resources.Any(r => string.Equals(r.Name, name)))
                {
                    throw new ArgumentException("Attempting to add a resource with a name that already exists");
                }

                // The resource keeps the group as its parent so its AssociatedTags can look up
                // tags in the same group.
                var newResource = new ThemeResource<T>(themeSetting, name, resource);
                themeSetting.Resources.Add(newResource);
                ResourceModified?.Invoke(this, EventArgs.Empty);
                return newResource;
            }
        }

        /// <summary>
        /// The resource is found by name and its Value is changed in place, so every holder of that
        /// resource object sees the new value. The event is raised only when the value differs by
        /// Equals, and an unknown name throws ArgumentException.
        /// </summary>
        public IThemeResource<T> UpdateResource<T>(T resource, string name)
        {
            lock (_settingsSyncObject)
            {
                var themeSetting = GetThemeSettingCollection<T>();
                if (themeSetting is null)
                {
                    throw new ArgumentException("The type attempted is unsupported by this theme");
                }

                var existingResource = themeSetting.Resources.FirstOrDefault(r => string.Equals(r.Name, name));
                if (existingResource is null)
                {
                    throw new ArgumentException("Attempting to update a resource that doesn't exist");
                }

                if (!existingResource.Value.Equals(resource))
                {
                    existingResource.Value = resource;
                    ResourceModified?.Invoke(this, EventArgs.Empty);
                }

                return existingResource;
            }
        }

        /// <summary>
        /// A null resource is ignored, and the event is raised even when the resource was not in
        /// the group. Tags that name the removed resource stay; their ReferencedResource then
        /// yields null, and Copy skips such tags.
        /// </summary>
        public void RemoveResource<T>(IThemeResource<T> resource)
        {
            lock (_settingsSyncObject)
            {
                if (resource is null) { return; }

                var themeSetting = GetThemeSettingCollection<T>();
                if (themeSetting is null)
                {
                    throw new ArgumentException("The type attempted is unsupported by this theme");
                }

                _ = themeSetting.Resources.Remove(resource);
                ResourceModified?.Invoke(this, EventArgs.Empty);
            }
        }

        #endregion

        #region IThemeTag members

        /// <summary>
        /// Like GetResources, this returns a snapshot list of the group's tags.
        /// </summary>
        public ICollection<IThemeTag<T>> GetTags<T>()
        {
            lock (_settingsSyncObject)
            {
                var themeSetting = GetThemeSettingCollection<T>();
                if (themeSetting is null)
                {
                    throw new ArgumentException("Requesting a type that the theme does not support");
                }

                return themeSetting.Tags.OfType<IThemeTag<T>>().ToList();
            }
        }

        public event EventHandler TagModified;

        /// <summary>
        /// Tag names are unique per group and compared ordinally. The tag stores only the
        /// resource's name, so it follows whatever resource in this group carries that name.
        /// Because of the cast to ThemeResource&lt;T&gt;, a resource of another implementing class
        /// reaches the ThemeTag constructor as null and is rejected with ArgumentNullException.
        /// </summary>
        public IThemeTag<T> AddTag<T>(string tag, IThemeResource<T> resource)
        {
            lock (_settingsSyncObject)
            {
                if (resource is null) { throw new ArgumentNullException(nameof(resource)); }
                if (string.IsNullOrEmpty(tag)) { throw new ArgumentNullException(nameof(tag)); }

                var themeSettings = GetThemeSettingCollection<T>();
                if (themeSettings is null)
                {
                    throw new ArgumentException("The type attempted is unsupported by this theme");
                }
                if (!themeSettings.Tags.Where(x => string.Equals(x.Tag, tag)).Any())
                {
                    var newTag = new ThemeTag<T>(themeSettings, tag, resource as ThemeResource<T>);
                    themeSettings.Tags.Add(newTag);
                    TagModified?.Invoke(this, EventArgs.Empty);
                    return newTag;
                }
                else
                {
                    throw new ArgumentException("Attempting to add a tag that already exists");
                }
            }
        }

        /// <summary>
        /// A null tag is ignored, and the event is raised whether or not the tag was found.
        /// </summary>
        public void RemoveTag<T>(IThemeTag<T> tag)
        {
            lock (_settingsSyncObject)
            {
                if (tag is null) { return; }

                var themeSetting = GetThemeSettingCollection<T>();
                if (themeSetting is null)
                {
                    throw new ArgumentException("The type attempted is unsupported by this theme");
                }

                _ = themeSetting.Tags.Remove(tag as IThemeTagInternal<T>);
                TagModified?.Invoke(this, EventArgs.Empty);
            }
        }
        #endregion

        #region Theme Items

        // Name is related to a mult-lingual dictionary which is a complicated object to access, thread safety, etc.
        private readonly object _nameSyncObject = new object();
        [Newtonsoft.Json.JsonIgnore]
        public string Name
        {
            // Resolves the name in three steps: the current UI culture, then en-US, then the first
            // entry whose value is not blank. For example, with culture fr-FR and entries {de-DE:
            // "Dunkel", en-US: "Dark"} it returns "Dark". If no entry qualifies, First throws
            // InvalidOperationException.
            get
            {
                lock (_nameSyncObject)
                {
                    _ = NameDictionary.TryGetValue(Thread.CurrentThread.CurrentUICulture.Name, out string retVal);
                    if (retVal is null)
                    {
                        _ = NameDictionary.TryGetValue(en_US, out retVal);
                        if (retVal is null)
                        {
                            retVal = NameDictionary.First(n => !string.IsNullOrWhiteSpace(n.Value)).Value;
                        }
                    }
                    return retVal;
                }
            }
            // Replaces all languages with a single entry under the current UI culture; a null
            // value throws ArgumentException.
            set
            {
                lock (_nameSyncObject)
                {
                    NameDictionary.Clear();
                    NameDictionary[Thread.CurrentThread.CurrentUICulture.Name] = value ?? throw new ArgumentException(NeverTranslateNS.NeverTranslateClass.NeverTranslate("Attempting to set the theme name to Null value"));
                }
            }
        }

        /// <summary>
        /// Serialized under "name" as culture-name to text pairs, while Name itself is ignored by
        /// JSON.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = jsonName)]
        internal Dictionary<string, string> NameDictionary { get; set; } = new Dictionary<string, string>();
        #endregion

    }
}
