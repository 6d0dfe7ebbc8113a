namespace WPFCamtasia.InProductMessaging
{
	/// <summary>
	/// The editor's one hub, for the features (as an app context) and for the editor's own callers.
	/// </summary>
	public class InProductMessagingHub : WPFCommonFiles.Notifications.InProductMessagingHub, IInProductMessagingHub
	{
	}
}
