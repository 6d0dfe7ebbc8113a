namespace NeverTranslateNS
{
    /// <summary>
    /// Both methods return their input unchanged.
    /// </summary>
    public static class NeverTranslateClass
    {
        /// <summary>
        /// An empty wrapper function, to be used solely by a Roslyn pass to mark unlocalized strings
        /// so Roslyn can omit them from our resource tables and submit them to localizers.
        /// Enables us to add new unlocalized strings without impacting existing localization resource tables.
        /// </summary>
        public static string NeverTranslate(string s) => s;

        /// <summary>
        /// Returns the same FormattableString, so the format and its arguments stay unformatted
        /// until the caller converts them, like the plain string overload.
        /// </summary>
        public static System.FormattableString NeverTranslateFmt(System.FormattableString s) => s;
    }
}
