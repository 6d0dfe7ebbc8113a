/*
 * Creates the notification parts suited to the system. When the injected function reports toast
 * support, it returns Windows toast builders and displayers. Otherwise it returns message-box
 * based ones that show through the dialog displayer over the main window. Each method calls the
 * function anew, so a content builder and a displayer created together match only while the
 * function keeps giving the same answer. Both creators are excluded from coverage measurement.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using WPFSharedFiles;
using WPFCommonFiles.Extensibility.Dialogs;
using Notifications;
using Notifications.NotificationBuilders;

namespace WPFCommonFiles.Notifications
{
    public class NotificationFactory : INotificationFactory
    {
        private readonly SupportsWindowsToastsFunction _supportsWindowsToastsFunction;
        private readonly IApplicationMainWindowWrapper _applicationMainWindowWrapper;
        private readonly IDialogDisplayer _dialogDisplayer;

        public NotificationFactory(SupportsWindowsToastsFunction supportsWindowsToastsFunction,
            IApplicationMainWindowWrapper applicationMainWindowWrapper,
            IDialogDisplayer dialogDisplayer)
        {
            _supportsWindowsToastsFunction = supportsWindowsToastsFunction ?? throw new ArgumentNullException(nameof(supportsWindowsToastsFunction));
            _applicationMainWindowWrapper = applicationMainWindowWrapper ?? throw new ArgumentNullException(nameof(applicationMainWindowWrapper));
            _dialogDisplayer = dialogDisplayer ?? throw new ArgumentNullException(nameof(dialogDisplayer));
        }

        [ExcludeFromCodeCoverage]
        public INotificationContentBuilder CreateNotificationContentBuilder()
        {
            // The cast on the second branch gives the conditional expression a common interface
            // type, because the two builder classes differ.
            return _supportsWindowsToastsFunction()
                ? new WindowsToastContentBuilder()
                : new MessageBoxNotificationContentBuilder() as INotificationContentBuilder;
        }

        [ExcludeFromCodeCoverage]
        public INotificationDisplayer CreateNotificationDisplayer()
        {
            // The message-box fallback needs the dialog displayer and the main window wrapper,
            // while the toast displayer takes neither.
            return _supportsWindowsToastsFunction()
                ? new WindowsNotificationDisplayer()
                : new CamtasiaMessageBoxNotificationDisplayer(_dialogDisplayer, _applicationMainWindowWrapper) as INotificationDisplayer;
        }
    }
}
