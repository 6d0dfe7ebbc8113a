using System;

using bravatia.cppcli.attributes.o;

[assembly: CppInlineNamespaceAttribute("vc::cppcli")]

namespace bravatia.cppcli.attributes.p
{
    /// <summary>
    /// The assembly tag in this file binds to the o type through its using, not to this one.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    internal class CppInlineNamespaceAttribute : Attribute
    {
        public CppInlineNamespaceAttribute(string _namespace) { }
    }
}
