/*
 * Assembly-level attribute that may be applied repeatedly; its constructor takes one string and
 * stores nothing.
 */
namespace vc.cppcli.attributes.j;

using System;

[AttributeUsage(System.AttributeTargets.Assembly,AllowMultiple=true)]
internal class CppInlineNamespaceAttribute:Attribute
{
    public CppInlineNamespaceAttribute(System.String _pa)
    {         
    }
}
