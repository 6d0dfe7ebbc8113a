/*
 * View model for the notification panel, which shows the hub's newest message until the user
 * dismisses it. It starts from the hub's last message and replaces it with each non-null incoming
 * message. IsPanelOpen and the HTML body are derived from the active message, and change
 * notifications for both are raised whenever it changes. The dismiss command is enabled only while
 * the panel is open.
 */
using System.Windows.Input;
using Prism.Commands;
using Prism.Mvvm;

namespace WPFCommonFiles.Notifications
{
    public class NotificationViewModel : BindableBase
    {
        private IInProductMessage _activeNotification;
        private ICommand _DismissNotificationCommand;

        public bool IsPanelOpen => ActiveNotification != null;

        /// <summary>
        /// The contents are wrapped into an HTML body for display. With no active message, the
        /// wrapper receives null.
        /// </summary>
        public string ActiveNotificationHtml => HtmlTemplateWrapper.WrapInBody(ActiveNotification?.Contents);

        public IInProductMessage ActiveNotification
        {
            get => _activeNotification;
            set
            {
                // Dependent properties are raised only on a real change, which keeps bindings and
                // the command's can-execute in step.
                if(SetProperty(ref _activeNotification, value))
                {
                    RaisePropertyChanged(nameof(IsPanelOpen));
                    RaisePropertyChanged(nameof(ActiveNotificationHtml));
                }
            }
        }

        public NotificationViewModel(IInProductMessagingHub notificationHub)
        {
            // Seeding from the hub shows a message pushed before this view model existed. The seed
            // may be null, which leaves the panel closed.
            ActiveNotification = notificationHub.GetLastMessage();
            notificationHub.InProductMessageReceived += OnNotificationReceived;
        }

        private void OnNotificationReceived(object sender, InProductMessageReceivedEventArgs e)
        {
            // Null messages are ignored, so an incoming event never closes the panel.
            if (e.Message != null)
            {
                ActiveNotification = e.Message;
            }
        }

        private void DismissNotification()
        {
            if (ActiveNotification != null)
            {
                ActiveNotification = null;
            }
        }

        /// <summary>
        /// The command is created once, on first access. ObservesProperty re-queries can-execute
        /// whenever IsPanelOpen is raised, so the command disables right after dismissal.
        /// </summary>
        public virtual ICommand DismissNotificationCommand => _DismissNotificationCommand ??= new DelegateCommand(DismissNotification,() => IsPanelOpen)
            .ObservesProperty(() => IsPanelOpen);
    }
}
