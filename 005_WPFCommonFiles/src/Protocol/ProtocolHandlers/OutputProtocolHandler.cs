/*
 * Recognises protocol strings aimed at the output host and forwards them, unparsed, to subscribers
 * of ProtocolStringReceived. A string is compatible when its scheme matches the shared protocol
 * scheme, it is a well-formed absolute URI, and its host equals "output" ignoring case. It can be
 * executed only when the editor also reports that it can run a command.
 */
using System;
using InteropDependencies;
using NeverTranslateNS;
using ObsaDex.ExtensibilityFramework;
using ObsaDex.ExtensibilityFramework.Plugins;

namespace WPFCommonFiles.Protocol.ProtocolHandlers
{
    public class OutputProtocolHandler : IProtocolHandler, IProtocolContext, IAppContext
    {
        private readonly IEditorState _editorState;

        public string ProtocolScheme
        {
            get { return CamtasiaProtocolConstants.ProtocolScheme; }
        }

        public event EventHandler<ProtocolEventArgs> ProtocolStringReceived;

        public OutputProtocolHandler(IEditorState editorState)
        {
            _editorState = editorState ?? throw new ArgumentNullException(nameof(editorState));
        }

        public bool IsCompatibleProtocol(string protocolString)
        {
            // The well-formedness test comes first, so the Uri constructor is reached only for
            // strings it can parse.
            if (!ProtocolParser.IsProtocolForScheme(protocolString, CamtasiaProtocolConstants.ProtocolScheme) || !Uri.IsWellFormedUriString(protocolString, UriKind.Absolute))
            {
                return false;
            }

            Uri fullUri = new Uri(protocolString);
            // The comparison ignores case, so a host of "Output" matches as well as "output".
            return string.Compare(fullUri.Host, OutputProtocolParameters.ProtocolHost, true) == 0;
        }

        public bool CanExecuteProtocol(string protocolString)
        {
            return _editorState.CanEditorExecuteCommand() && IsCompatibleProtocol(protocolString);
        }

        public void ExecuteProtocolAction(string protocolString)
        {
            // With no subscribers the string is dropped without effect.
            ProtocolStringReceived?.Invoke(this, new ProtocolEventArgs(protocolString));
        }
    }
}
