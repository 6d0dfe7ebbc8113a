/*
 * Adds "vc::cppcli" to the assembly's namespace tags; the using directive makes the attribute name
 * resolve to the o-namespace class.
 */
using System;

using vc.cppcli.attributes.o;

[assembly: CppInlineNamespaceAttribute("vc::cppcli")]

namespace vc.cppcli.attributes.p
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    internal class CppInlineNamespaceAttribute : Attribute
    {
        public CppInlineNamespaceAttribute(string _namespace) { }
    }
}
