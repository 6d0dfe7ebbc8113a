namespace NeverTranslateNS
{
    /// <summary>
    /// The same mark as <see cref="NeverTranslateClass.NeverTranslate"/>, for the callers that write it as an
    /// extension (<c>"text".NeverTranslate()</c>).
    /// </summary>
    public static class NeverTranslateExtensions
    {
        public static string NeverTranslate(this string s) => NeverTranslateClass.NeverTranslate(s);
    }
}
