/*
 * Wraps the base view model's dismiss command so that dismissing the in-product message is also
 * passed to the analytics context under a fixed event name.
 */
using System.Windows.Input;
using ObsaDex.ExtensibilityFramework.Camtasia.AppContexts;
using WPFCommonFiles.Analytics;

namespace WPFCamtasia.InProductMessaging
{
	/// <summary>
	/// The sub-header's in-product message; dismissing it is signalled to the analytics.
	/// </summary>
	public class NotificationViewModel : WPFCommonFiles.Notifications.NotificationViewModel
	{
		private const string _messageDismissedEvent = "InProductMessageDismissed";
		private readonly IAnalyticsAppContext _revulyticsAppContext;
		private ICommand _trackedDismissNotificationCommand;

		public NotificationViewModel(IInProductMessagingHub notificationHub, IAnalyticsAppContext revulyticsAppContext)
			: base(notificationHub)
		{
			_revulyticsAppContext = revulyticsAppContext;
		}

		/// <summary>
		/// Created on first read and then cached, so every binding shares one tracked command
		/// around the base class's own dismiss command.
		/// </summary>
		public override ICommand DismissNotificationCommand => _trackedDismissNotificationCommand ??=
			new TrackedCommand(_revulyticsAppContext, base.DismissNotificationCommand, _messageDismissedEvent);
	}
}
