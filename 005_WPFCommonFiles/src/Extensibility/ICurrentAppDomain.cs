/*
 * Puts the listing of loaded assemblies behind an interface so other implementations can be
 * supplied.
 */
using System.Reflection;

namespace WPFCommonFiles.Extensibility
{
    public interface ICurrentAppDomain
    {
        Assembly[] GetAssemblies();
    }
}
