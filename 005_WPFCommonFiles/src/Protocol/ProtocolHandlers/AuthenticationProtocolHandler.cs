/*
 * Handles the authentication callback that arrives as a custom protocol string. A string is
 * accepted only when its scheme, path and version match AuthenticationProtocolParameters.
 * ExecuteProtocolAction brings the main window forward, reads the code from the query and hands it
 * to the identity service, logging any failure of that call.
 */
using System;
using System.Collections.Specialized;
using EditionConstantsCS;
using NeverTranslateNS;
using Prism.Events;
using ObsaDex.ExtensibilityFramework.Plugins;
using WPFCommonFiles.Events;
using WPFCommonFiles.Identity;
using SharedManagedTypes.Logging;

namespace WPFCommonFiles.Protocol.ProtocolHandlers
{
    public class AuthenticationProtocolHandler : IProtocolHandler
    {
        private readonly IIdentityService _identityService;
        private readonly IEventAggregator _eventAggregator;
        private readonly IErrorLogger _errorLogger;

        /// <summary>
        /// Holds the code from the latest callback and is overwritten by each ExecuteProtocolAction
        /// call.
        /// </summary>
        public string AuthCode { get; set; }

        public AuthenticationProtocolHandler(IIdentityService identityService, IEventAggregator eventAggregator, IErrorLogger errorLogger)
        {
            _identityService = identityService ?? throw new ArgumentNullException(nameof(identityService));
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
            _errorLogger = errorLogger ?? throw new ArgumentNullException(nameof(errorLogger));
        }

        /// <summary>
        /// Being async void, callers cannot await or observe the outcome, so failures of the
        /// identity call are caught and logged here; compatibility is not rechecked in this method.
        /// </summary>
        public async void ExecuteProtocolAction(string protocolString)
        {
            _errorLogger.LogVerbose(NeverTranslateClass.NeverTranslate("Authentication Protocol received"));
            _eventAggregator.GetEvent<BringMainWindowToFrontEvent>().Publish();
            AuthenticationProtocolData authenticationProtocolData = ParseProtocolString(protocolString);
            // If the string has no code parameter, the NameValueCollection indexer yields null,
            // and that null is what the identity service receives.
            AuthCode = authenticationProtocolData.AuthCode;
            try
            {
                await _identityService.CompleteAuthenticationAsync(AuthCode);
            }
            catch (Exception exception)
            {
                _errorLogger.LogException(exception);
            }
        }

        public bool IsCompatibleProtocol(string protocolString)
        {
            if (string.IsNullOrWhiteSpace(protocolString))
            {
                return false;
            }

            // The redirect URI is built as "<scheme>:///v1/authenticate"; collapsing "///" to "//"
            // gives "<scheme>://v1/authenticate" before the scheme, path and version checks.
            // Parsing in ExecuteProtocolAction uses the unaltered string.
            string fixedProtocolString = protocolString.Replace(NeverTranslateClass.NeverTranslate("///"), NeverTranslateClass.NeverTranslate("//"));

            return ProtocolParser.IsProtocolForScheme(fixedProtocolString, AuthenticationProtocolParameters.ProtocolScheme)
                && ProtocolParser.IsProtocolForPath(fixedProtocolString, AuthenticationProtocolParameters.ProtocolPath)
                && ProtocolParser.IsCompatibleProtocolVersion(fixedProtocolString, AuthenticationProtocolParameters.CompatibleVersion);
        }

        public bool CanExecuteProtocol(string protocolString)
        {
            // The handler keeps no other precondition, so executability is the same as
            // compatibility.
            return IsCompatibleProtocol(protocolString);
        }

        private AuthenticationProtocolData ParseProtocolString(string protocolString)
        {
            NameValueCollection parts = ProtocolParser.Parse(protocolString);
            return new AuthenticationProtocolData
            {
                AuthCode = parts[AuthenticationProtocolParameters.AuthCodeKey]
            };
        }

        private class AuthenticationProtocolData
        {
            public string AuthCode { get; set; }
        }
    }
}
