namespace System.Runtime.CompilerServices
{
    using System;

    /// <summary>Indicates which version of C#'s ref-safety rules were used when compiling a given module.</summary>
    [AttributeUsage(AttributeTargets.Module, AllowMultiple = false, Inherited = false)]
    internal sealed class RefSafetyRulesAttribute : System.Attribute
    {
        /// <summary>
        /// Set once from the constructor argument; no range is checked.
        /// </summary>
        public readonly int Version;

        /// <summary>
        /// Only one instance is allowed per module, and it is not inherited.
        /// </summary>
        public RefSafetyRulesAttribute(int version)
        {
            this.Version = version;
        }
    }
}
