/*
 * Fixed error message texts for theme model failures: missing or duplicate names, unsupported or
 * invalid types, tag conflicts, version parsing, resources that do not exist, and references that
 * cross settings.
 */
namespace Theming.Model
{
    public static class ErrorStrings
    {
        public const string MissingNameErrorMessage = "An object with this name does not exist";
        public const string DuplicateResourceNameMessage = "Attempting to add a resource with a name that already exists";
        public const string UnsupportedTypeMessage = "The type attempted is unsupported by this theme";
        public const string NameDictionaryEmpty = "The name dictionary is empty";
        public const string TagAlreadyExists = "Attempting to add a tag that already exists";
        /// <summary>
        /// Format string with two placeholders, {0} for the generic type and {1} for the desired
        /// type, to be filled by string.Format.
        /// </summary>
        public const string SerializationGenericTypeUnknown = "Unable to construct concrete type from generic {0} and desired type {1}";
        public const string VersionFailedToParse = "The version failed to parse correctly";
        public const string SettingInvalidResource = "Attempting to set a referenced resource to a resource that is not in the same ThemeSettings as the tag";
        public const string RequestingInvalidType = "Requesting a type that the theme does not support";
        public const string ResourceDoesntExistErrorMessage = "Attempting to update a resource that doesn't exist";
    }
}
