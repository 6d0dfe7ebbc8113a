/*
 * Supplies an array of Assembly objects through one method.
 */
using System.Reflection;

namespace WPFCommonFiles.Interfaces {
    public interface ICurrentAppDomain {
        Assembly[] GetAssemblies();
    }
}
