namespace FeatureSwitching
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;

    /// <summary>
    /// Provides a way to populate a list of available features using reflection.
    /// </summary>
    public static class FeatureListProvider
    {
        /// <summary>
        /// Gets the list of all public static string properties from the specified class. If a specified string is 
        /// null or empty it will have its value set in this method to its property name.
        /// </summary>
        public static List<string> FeatureNames(System.Type classType)
        {
            // The filter is lazy and is enumerated twice, once by the loop and again by the
            // Select, so reflection runs on each pass.
            var properties = classType.GetProperties(BindingFlags.Static | BindingFlags.Public)
                .Where(property => property.PropertyType == typeof(string));

            foreach(var property in properties)
            {
                // A null, empty or whitespace-only value is replaced by the property's own name,
                // so DebugMenu becomes "DebugMenu" unless it was already set.
                if (string.IsNullOrWhiteSpace(property.GetValue(null) as string))
                    property.SetValue(null, property.Name);
            }
           
            // The returned list holds property names, not the property values, so a value set
            // earlier under another name does not appear here.
            return properties.Select(fsnp => fsnp.Name).ToList();
        }
    }
}
