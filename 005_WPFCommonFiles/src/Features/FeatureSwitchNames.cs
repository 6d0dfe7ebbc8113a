using System.Collections.Generic;
using System.Linq;
namespace WPFCommonFiles.Features
{
    /// <summary>
    /// Contains the names of all of the flags used for feature switching
    /// </summary>
    public static class FeatureSwitchNames
    {
        /// <summary>
        /// The name of the debug menu flag, shows if the flag is enabled or not.
        /// <para>DEFAULT = This is automatically set to the name of the property, you should not set a default yourself</para>
        /// </summary>
        public static string DebugMenu { get; private set; }
        /// <summary>
        /// The name of the track solo flag, shows if the flag is enabled or not.
        /// <para>DEFAULT = This is automatically set to the name of the property, you should not set a default yourself</para>
        /// </summary>
        public static string TrackSolo { get; private set; }
        /// <summary>
        /// The name of the Knowmia output flag, shows if the flag is enabled or not.
        /// <para>DEFAULT = This is automatically set to the name of the property, you should not set a default yourself</para>
        /// </summary>
        public static string KnowmiaOutput { get; private set; }
        /// <summary>
        /// The name of the Lottie animation import flag.
        /// </summary>
        public static string Lottie { get; private set; }
        /// <summary>
        /// The name of the replace-media-on-timeline flag.
        /// </summary>
        public static string ReplaceMediaOnTimeline { get; private set; }

        /// <summary>
        /// List of all of the feature switches
        /// </summary>
        public static List<string> List { get; private set; }


        /// <summary>
        /// Every public static string property left empty is given its own name, so adding a switch
        /// needs only a new property with no initialiser. For example, TrackSolo ends up holding
        /// "TrackSolo".
        /// </summary>
        static FeatureSwitchNames()
        {
            //Uses reflection to find all of the properties and make sure that they have a value.
            System.Reflection.PropertyInfo[] stringProperties =
                typeof(FeatureSwitchNames)
                    .GetProperties(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public)
                    .Where(property => property.PropertyType == typeof(string))
                    .ToArray();

            foreach (var staticProperty in stringProperties)
            {
                // A property already holding non-blank text keeps it; null, empty and
                // whitespace-only values are replaced.
                if (string.IsNullOrWhiteSpace(staticProperty.GetValue(null) as string))
                {
                    staticProperty.SetValue(null, staticProperty.Name);
                }
            }

            //Creates list of feature switches
            typeof(FeatureSwitchNames).GetProperty("List",
                    System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public)
                .SetValue(null, stringProperties.Select(fsnp => fsnp.Name).ToList());
        }
    }
}
