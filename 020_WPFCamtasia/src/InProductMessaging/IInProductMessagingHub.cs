/*
 * Messaging hub contract extending the common hub and app context. It declares pushing a message,
 * a message-received event, and fetching the last message.
 */
using System;
using ObsaDex.ExtensibilityFramework;
using WPFCommonFiles.Notifications;

namespace WPFCamtasia.InProductMessaging
{
	public interface IInProductMessagingHub : WPFCommonFiles.Notifications.IInProductMessagingHub, IAppContext
	{
		void PushMessage(IInProductMessage message);

		event EventHandler<InProductMessageReceivedEventArgs> InProductMessageReceived;

		IInProductMessage GetLastMessage();
	}
}
