/*
 * Supplies the in-product message text as one string.
 */
namespace WPFCommonFiles.Interfaces
{
    public interface IInProductMessageProviderGate
    {
        string GetInProductMessage();
    }
}
