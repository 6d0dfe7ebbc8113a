using System;
using System.Net;
using System.Threading.Tasks;
using ObsaDex.ExtensibilityFramework;

namespace WPFCommonFiles.Notifications;

public class InProductMessageChecker : IInProductMessageChecker, IAppContext
{
   private readonly IInProductMessageProviderGate _inProductMessageProvider;
   private readonly IInProductMessagingHub _inProductMessagingHub;

   /// <summary>
   /// Only messages that start with this exact prefix are shown. Anything else, including null or
   /// whitespace, is dropped without notice.
   /// </summary>
   private const string _versionPrefix = "[1]";

   public InProductMessageChecker(IInProductMessageProviderGate inProductMessageProvider, IInProductMessagingHub inProductMessagingHub)
   {
      _inProductMessageProvider = inProductMessageProvider ?? throw new ArgumentNullException(nameof(inProductMessageProvider));
      _inProductMessagingHub = inProductMessagingHub ?? throw new ArgumentNullException(nameof(inProductMessagingHub));
   }

   public async Task CheckForMessageAsync()
   {
      var message = await _inProductMessageProvider.GetInProductMessageAsync();
      PushMessageIfShown(message);
   }

   /// <summary>
   /// Pushes the message to the hub when it is to be shown, and returns whether it was.
   /// </summary>
   protected bool PushMessageIfShown(string message)
   {
      // The prefix check is ordinal, so it is case sensitive. A message that is just "[1]" passes
      // and is pushed as an empty string after decoding.
      var shouldDisplayMessage = !string.IsNullOrWhiteSpace(message) && message.StartsWith(_versionPrefix);
      if (shouldDisplayMessage)
      {
         message = SanitizeMessageForDisplay(message);
         _inProductMessagingHub.PushMessage(new InProductTextMessage(message));
      }
      return shouldDisplayMessage;
   }

   private static string SanitizeMessageForDisplay(string message)
   {
      // Remove the version prefix from the message so we can validate the version as
      // well as display the message to the user
      message = message[_versionPrefix.Length..];

      // In the case of escaped symbols in Luna, we must unescape them in order to display the message properly
      return WebUtility.HtmlDecode(message);
   }
}
