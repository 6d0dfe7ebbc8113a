/*
 * Implements ICurrentAppDomain by returning the assemblies loaded into the current application
 * domain.
 */
using System;
using System.Reflection;

namespace WPFCommonFiles.Extensibility
{
    public class CurrentAppDomainWrapper : ICurrentAppDomain
    {
        public Assembly[] GetAssemblies()
        {
            return AppDomain.CurrentDomain.GetAssemblies();
        }
    }
}
