/*
 * App-context service contract that checks for a message and returns a bool.
 */
using ObsaDex.ExtensibilityFramework;

namespace WPFCamtasia.InProductMessaging
{
	public interface IInProductMessageChecker : IAppContext
	{
		bool CheckForMessage();
	}
}
