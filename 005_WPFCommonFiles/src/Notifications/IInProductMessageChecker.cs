using System.Threading.Tasks;
using ObsaDex.ExtensibilityFramework;

namespace WPFCommonFiles.Notifications
{
    // IInProductMessageChecker acts as an interface that a consumer can use to check for messages
    // and then notify the message hub (via a event) when an in product message has been received
    public interface IInProductMessageChecker : IAppContext
    {
        Task CheckForMessageAsync();
    }
}
