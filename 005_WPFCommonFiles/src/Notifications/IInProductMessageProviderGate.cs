/*
 * Declares synchronous and Task-based ways to fetch the in-product message string.
 */
namespace WPFCommonFiles.Notifications
{
    public interface IInProductMessageProviderGate
    {
        string GetInProductMessage();
        System.Threading.Tasks.Task<string> GetInProductMessageAsync();
    }
}
