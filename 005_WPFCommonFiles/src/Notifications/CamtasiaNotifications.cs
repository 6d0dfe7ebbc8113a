using global::Notifications;
using global::Notifications.MicrosoftNotificationWrappers;
using global::Notifications.NotificationDisplayers;
using Microsoft.Toolkit.Uwp.Notifications;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Web;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Extensibility.Dialogs;
using WPFCommonFiles.Wrappers;
using WPFSharedFiles;
using WPFSharedFiles.Services;
using IApplicationMainWindowWrapper = WPFSharedFiles.IApplicationMainWindowWrapper;

namespace WPFCommonFiles.Notifications;

/// <summary>
/// Shows notifications as a modal message box. Toasts that can be updated are not supported:
/// showing them does nothing and updating them reports Failed.
/// </summary>
public class CamtasiaMessageBoxNotificationDisplayer : INotificationDisplayer
{
   #region Fields

   private readonly IDialogDisplayer _dialogDisplayer;
   private readonly IApplicationMainWindowWrapper _applicationMainWindowWrapper;
   #endregion

   #region Constructor
   public CamtasiaMessageBoxNotificationDisplayer(IDialogDisplayer dialogDisplayer, IApplicationMainWindowWrapper applicationMainWindowWrapper)
   {
      _dialogDisplayer = dialogDisplayer ?? throw new ArgumentNullException(nameof(dialogDisplayer));
      _applicationMainWindowWrapper = applicationMainWindowWrapper ?? throw new ArgumentNullException(nameof(applicationMainWindowWrapper));
   }
   #endregion

   #region Methods

   public void ShowNotification(string tag, string group, string content)
   {
      // The main window is restored and brought to the front before the box opens, so the box has
      // a visible owner.
      _applicationMainWindowWrapper.Unminimize();
      _applicationMainWindowWrapper.Activate();

      _dialogDisplayer.DisplayMessageBox("Camtasia Editor",
                                        content,
                                        MessageBoxContentImage.Information);
   }

   public void ShowUpdatableNotification(string tag, string group, string content, IReadOnlyDictionary<string, string> bindingKeysAndInitialValues)
   {
      // not applicable for message boxes
   }

   public UpdateResult UpdateNotification(string tag, string group, IReadOnlyDictionary<string, string> bindingKeysAndNewValues)
   {
      // not applicable for message boxes
      return UpdateResult.Failed;
   }

   public event EventHandler<ToastStatusEventArgs> ToastStatusChanged;

   #endregion

}

/// <summary>
/// Handles registration for and activation of Windows notifications for the application
/// </summary>
public class CamtasiaNotifications : IWindowsToastActivatedHandler
{
   private readonly INotificationsInitializer _notificationsInitializer;
   private readonly ISystemEnvironmentWrapper _environmentOSVersionWrapper;
   private readonly IApplicationMainWindowWrapper _applicationMainWindowWrapper;
   private readonly IDispatcherService _dispatcherService;

   /// <summary>
   /// Constructor. Exposed as public to allow usage by consumers of the Notifications assembly
   /// such as plugins.
   /// </summary>
   public CamtasiaNotifications(INotificationsInitializer notificationsInitializer,
      ISystemEnvironmentWrapper environmentOSVersionWrapper,
      IApplicationMainWindowWrapper applicationMainWindowWrapper,
      IDispatcherService dispatcherService)
   {
      _notificationsInitializer = notificationsInitializer ?? throw new ArgumentNullException(nameof(notificationsInitializer));
      _environmentOSVersionWrapper = environmentOSVersionWrapper ?? throw new ArgumentNullException(nameof(environmentOSVersionWrapper));
      _applicationMainWindowWrapper = applicationMainWindowWrapper ?? throw new ArgumentNullException(nameof(applicationMainWindowWrapper));
      _dispatcherService = dispatcherService ?? throw new ArgumentNullException(nameof(dispatcherService));

      // Registration must finish before the handler is set. The activator holds a single static
      // handler, so the last CamtasiaNotifications built is the one that receives activations.
      Initialize();
      InternalNotificationActivator.SetActivatedHandler(this);
   }

   /// <summary>
   /// This needs to be set on platforms that support it.
   /// </summary>
   private bool _isWindows10CreatorsUpdateOrLater;

   /// <summary>
   /// This is set when registering for windows notifications succeeds. It should be false in a build agent context.
   /// </summary>
   private bool _canUseWindowsNotifications;

   /// <summary>
   /// Listeners are kept in insertion order. Adding the same listener twice is ignored, so it is
   /// notified once per activation.
   /// </summary>
   private List<INotificationListener> _notificationListeners = [];

   /// <summary>
   /// Determines if this implementation supports windows toasts for notifications and
   /// WindowsNotificationDisplayer.ShowNotification(...) should be used to display notifications.
   /// </summary>
   public bool SupportsWindowsToasts() => _isWindows10CreatorsUpdateOrLater && _canUseWindowsNotifications;

   /// <summary>
   /// Add a listener for notification activation
   /// </summary>
   public void AddNotificationListener(INotificationListener listener)
   {
      if (!_notificationListeners.Contains(listener))
      {
         _notificationListeners.Add(listener);
      }
   }

   /// <summary>
   /// Removes a notification acitivation listener
   /// </summary>
   public void RemoveNotificationListener(INotificationListener listener)
   {
      _notificationListeners.Remove(listener);
   }

   private void Initialize()
   {
      if (_environmentOSVersionWrapper.GetOSVersion() >= SystemEnvironmentWrapper.Windows10CreatorsUpdateVersion)
      {
         _isWindows10CreatorsUpdateOrLater = true;
         _canUseWindowsNotifications = TryRegisterForWindowsNotifications();
      }
   }

   /// <summary>
   /// Any exception from registration counts as "no Windows notifications" and is not passed on.
   /// For example, this happens on a build agent.
   /// </summary>
   private bool TryRegisterForWindowsNotifications()
   {
      try
      {
         _notificationsInitializer.RegisterForWindowsNotifications<InternalNotificationActivator>();
      }
      catch
      {
         return false;
      }

      return true;
   }

   #region IWindowsToastActivatedHandler

   /// <summary>
   /// Called by the internal notification activator to handle activation of a notification
   /// </summary>
   public void NotifyNotificationActivated(string arguments)
   {
      // Arguments are parsed as a query string, for example "a=1&b=2" gives a=1 and b=2. This
      // happens off the UI thread, before dispatching.
      var notificationArguments = HttpUtility.ParseQueryString(arguments);

      // The activation callback can come in on a COM thread. The window and listeners are touched
      // only through the dispatcher.
      _dispatcherService.Invoke(() =>
      {
         _applicationMainWindowWrapper.Unminimize();
         _applicationMainWindowWrapper.Activate();

         // Adding or removing a listener during this loop, from inside a listener, throws because
         // the List is changed while it is being enumerated.
         foreach (var listener in _notificationListeners)
         {
            listener.NotificationActivated(notificationArguments);
         }
      });
   }

   #endregion

   /// <summary>
   /// Internal notification activator for the CamtasiaNotifications
   /// </summary>
   [ClassInterface(ClassInterfaceType.None)]
   [ComSourceInterfaces(typeof(NotificationActivator.INotificationActivationCallback))]
   [ComVisible(true)]
   public class InternalNotificationActivator : NotificationActivator
   {
      /// <summary>
      /// This is static because COM creates the activator itself. It stays null until
      /// SetActivatedHandler is called, and an activation before then throws.
      /// </summary>
      static IWindowsToastActivatedHandler _windowsToastActivatedHandler;

      /// <summary>
      /// Sets the notification hand that will be notified of notification activation
      /// </summary>
      public static void SetActivatedHandler(IWindowsToastActivatedHandler windowsToastActivatedHandler)
      {
         _windowsToastActivatedHandler = windowsToastActivatedHandler;
      }

      /// <summary>
      /// Base class override, overriden to call <seealso cref="IWindowsToastActivatedHandler.NotifyNotificationActivated"/>
      /// </summary>
      public override void OnActivated(string arguments, NotificationUserInput userInput, string appUserModelId)
      {
         _windowsToastActivatedHandler.NotifyNotificationActivated(arguments);
      }
   }
}

/// <summary>
/// The HTML only renders in some WebBrowser implementations and so we wrap it here
/// as needed to make that happen.
/// This assumes a body for insertion into the template....just like the notifications assembly
/// needs to do for some of its content.
/// </summary>
[ExcludeFromCodeCoverage]
public static class HtmlTemplateWrapper
{
   /// <summary>
   /// The header opens html, body, div and span. TemplateFooter closes them in reverse order, so
   /// the two must be changed together.
   /// </summary>
   public const string TemplateHeader = """
<html>
   <head>
      <meta charset='utf-8' />
      <style>
         * {
            margin: 0;
            padding: 0;
         }

         body {
            background: #444F54;
            color: #FFFFFF;
            font-family: 'Proxima Nova Rg', Arial, Helvetica, sans-serif;
            font-size: 29vh; /*29% of viewport height gives us up to 3 lines*/
            overflow: hidden;
            text-align: center;
         }

         /* Light Mode Styles */
         @media (prefers-color-scheme: light) {
             body {
                 background: #FFFFFF; /*ControlBrightColor*/
                 color: #46545C; /*TextBrightColor*/
             }
         }

         /* Dark Mode Styles */
         @media (prefers-color-scheme: dark) {
             body {
                 background: #444F54; /*ControlBrightColor*/
                 color: #FFFFFF; /*TextBrightColor*/
             }
         }

         div {
            display: table;
            height: 100%;
            width: 100%;
         }

         span {
            vertical-align: middle;
            display: table-cell;
         }

         a, a:active, a:visited {
            color:#5CB20B; /*Marketing green*/
         }
         a:hover {
            color:#39BF13;
         }
      </style>
   </head>
   <body>
      <div>
         <span>
""";

   public const string TemplateFooter = @"</span>
      </div>
   </body>
</html>";

   /// <summary>
   /// The body text is inserted as is, with no escaping, so any markup it contains is rendered.
   /// </summary>
   public static string WrapInBody(string bodyText) => NeverTranslateNS.NeverTranslateClass.NeverTranslate(TemplateHeader + bodyText + TemplateFooter);
}
