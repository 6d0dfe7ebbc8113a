/*
 * Composite-format placeholders "{0}" through "{9}", as used by string.Format. PlaceholderN stands
 * for the argument at index N, so in "{0} of {1}" the Placeholder1 text refers to the second
 * argument.
 */
namespace WPFCommonFiles.Helpers
{
    public static class StringPlaceholders
    {
        public const string Placeholder0 = "{0}";
        public const string Placeholder1 = "{1}";
        public const string Placeholder2 = "{2}";
        public const string Placeholder3 = "{3}";
        public const string Placeholder4 = "{4}";
        public const string Placeholder5 = "{5}";
        public const string Placeholder6 = "{6}";
        public const string Placeholder7 = "{7}";
        public const string Placeholder8 = "{8}";
        public const string Placeholder9 = "{9}";
    }
}
