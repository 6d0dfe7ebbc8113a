/*
 * Contract for types that expose a separate Initialize step beyond construction.
 */
namespace PluginCommon
{
    public interface ISupportsInitialize
    {
        void Initialize();
    }
}
