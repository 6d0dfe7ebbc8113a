using WPFCommonFiles.Notifications;

namespace WPFCamtasia.InProductMessaging
{
	/// <summary>
	/// Asks the engine for the current in-product message and pushes it to the hub when it is to be
	/// shown, by the rules of the asynchronous checker it extends.
	/// </summary>
	public class InProductMessageChecker : WPFCommonFiles.Notifications.InProductMessageChecker, IInProductMessageChecker
	{
		private readonly IInProductMessageProviderGate _inProductMessageProvider;

		public InProductMessageChecker(IInProductMessageProviderGate inProductMessageProvider, IInProductMessagingHub inProductMessagingHub)
			: base(inProductMessageProvider, inProductMessagingHub)
		{
			_inProductMessageProvider = inProductMessageProvider;
		}

		public bool CheckForMessage()
		{
			return PushMessageIfShown(_inProductMessageProvider.GetInProductMessage());
		}
	}
}
