/*
 * Recognises the logout callback protocol string and, when run, only brings the main window to the
 * front by publishing an event. Matching follows the authentication handler: a null or whitespace
 * string is rejected, "///" is collapsed to "//", and scheme, path and version must all match
 * LogoutProtocolParameters.
 */
using System;
using NeverTranslateNS;
using Prism.Events;
using WPFCommonFiles.Events;

namespace WPFCommonFiles.Protocol.ProtocolHandlers
{
    public class LogoutProtocolHandler : IProtocolHandler
    {
        private readonly IEventAggregator _eventAggregator;

        public LogoutProtocolHandler(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
        }

        public bool IsCompatibleProtocol(string protocolString)
        {
            if (string.IsNullOrWhiteSpace(protocolString))
            {
                return false;
            }

            // A redirect such as "<scheme>:///v1/logout" becomes "<scheme>://v1/logout" before the
            // three checks.
            string fixedProtocolString = protocolString.Replace($"{NeverTranslateClass.NeverTranslate("///")}", $"{NeverTranslateClass.NeverTranslate("//")}");

            return ProtocolParser.IsProtocolForScheme(fixedProtocolString, LogoutProtocolParameters.ProtocolScheme)
                && ProtocolParser.IsProtocolForPath(fixedProtocolString, LogoutProtocolParameters.ProtocolPath)
                && ProtocolParser.IsCompatibleProtocolVersion(fixedProtocolString, LogoutProtocolParameters.CompatibleVersion);
        }

        public bool CanExecuteProtocol(string protocolString)
        {
            return IsCompatibleProtocol(protocolString);
        }

        public void ExecuteProtocolAction(string protocolString)
        {
            // The protocol string is not read; raising the window is the only effect.
            _eventAggregator.GetEvent<BringMainWindowToFrontEvent>().Publish();
        }
    }
}
