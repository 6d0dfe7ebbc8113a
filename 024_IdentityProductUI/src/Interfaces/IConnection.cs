/*
 * Single query for whether a connection is currently available.
 */
namespace Identity.Product.UI.Interfaces
{
    public interface IConnection
    {
        bool Available();
    }
}
