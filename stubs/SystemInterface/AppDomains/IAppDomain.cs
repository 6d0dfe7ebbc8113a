// Stands in for SystemInterface.AppDomains.IAppDomain of the SystemWrapper package (assembly SystemInterface).
namespace SystemInterface.AppDomains
{
    /// <summary>
    /// An application domain. Only named by an alias; no member is called.
    /// </summary>
    public interface IAppDomain
    {
    }
}
