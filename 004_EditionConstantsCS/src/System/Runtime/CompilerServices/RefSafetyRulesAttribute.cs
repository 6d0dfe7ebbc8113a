namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// Explicitly declares the ref-safety rules that should be applied for code in the current compilation.
    /// </summary>
    [AttributeUsage(AttributeTargets.Module, AllowMultiple = false, Inherited = false)]
    internal sealed class RefSafetyRulesAttribute : Attribute
    {
        /// <summary>
        /// Assigned only by the constructor and readonly afterwards.
        /// </summary>
        public readonly int Version;

        /// <param name="version">Identifies ref-safety rules that should be applied to the module.</param>
        public RefSafetyRulesAttribute(int version)
        {
            // The value is stored as given, with no range check.
            Version = version;
        }
    }
}
