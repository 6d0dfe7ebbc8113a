namespace Theming.Model;

/// <summary>
/// A class containing strings that may appear in error messages during Theming usage.
/// </summary>
public static class ErrorStrings
{
    /// <summary>
    /// Used as an error message when the user tries to get the resource or tag by its name and returns null.
    /// </summary>
    public const string MissingNameErrorMessage = "An object with this name does not exist";

    /// <summary>
    /// Used as an error message when the user tries to add a duplicate resource.
    /// </summary>
    public const string DuplicateResourceNameMessage = "Attempting to add a resource with a name that already exists";

    /// <summary>
    /// Used when a theme doesn't support a specific resource type, such as an integer.
    /// </summary>
    public const string UnsupportedTypeMessage = "The type attempted is unsupported by this theme";

    /// <summary>
    /// Used when an empty name dictionary is used in a LexicalTheme and GetResource/GetTag is called.
    /// </summary>
    public const string NameDictionaryEmpty = "The name dictionary is empty";

    /// <summary>
    /// Used as an error message when the user tries to add a tag multiple times to a theme.
    /// </summary>
    public const string TagAlreadyExists = "Attempting to add a tag that already exists";

    /// <summary>
    /// Used for a specific error during deserialization where a concrete type cannot be found from a generic type given a certain resource type.
    /// </summary>
    public const string SerializationGenericTypeUnknown = "Unable to construct concrete type from generic {0} and desired type {1}";

    /// <summary>
    /// Used when deserialization of themes is attempted, but the version fails to parse.
    /// </summary>
    public const string VersionFailedToParse = "The version failed to parse correctly";

    /// <summary>
    /// Used when a tag's assigned resource is attempted to be set to another resource that does not exist in the same Theme Settings as the tag.
    /// </summary>
    public const string SettingInvalidResource = "Attempting to set a referenced resource to a resource that is not in the same ThemeSettings as the tag";

    /// <summary>
    /// Used when trying to get a resource or tag of a type that is not supported by the theme (ie int).
    /// </summary>
    public const string RequestingInvalidType = "Requesting a type that the theme does not support";

    /// <summary>
    /// Used as an error message when the user tries to update a value of a resource that did not previously exist.
    /// </summary>
    public const string ResourceDoesntExistErrorMessage = "Attempting to update a resource that doesn't exist";
}
