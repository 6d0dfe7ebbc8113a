#pragma warning disable

namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// The language version used by the compiler for the attributed assembly.
    /// </summary>
    [AttributeUsage(AttributeTargets.Module, AllowMultiple = false, Inherited = false)]
    [Microsoft.CodeAnalysis.Embedded]
    internal sealed class RefSafetyRulesAttribute : Attribute
    {
        /// <summary>The version of the language.</summary>
        public readonly int Version;

        /// <summary>
        /// Creates a new instance of the <see cref="RefSafetyRulesAttribute" /> class.
        /// </summary>
        /// <param name="version">The language version of the compiler used to compile the attributed assembly.</param>
        public RefSafetyRulesAttribute(int version)
        {
            // Records the language version so consumers apply the matching ref safety rules to
            // this module.
            this.Version = version;
        }
    }
}
