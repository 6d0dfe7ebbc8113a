/*
 * Tags the assembly with C++-style namespace strings; the constructor ignores its argument, so
 * each string survives only as attribute metadata.
 */
using System;

using vc.cppcli.attributes.o;

[assembly: CppInlineNamespaceAttribute("vc::cppcli::attributes")]
[assembly: CppInlineNamespaceAttribute("vc::cppcli::attributes::o")]

namespace vc.cppcli.attributes.o
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    internal class CppInlineNamespaceAttribute : Attribute
    {
        public CppInlineNamespaceAttribute(string _namespace) { }
    }
}
