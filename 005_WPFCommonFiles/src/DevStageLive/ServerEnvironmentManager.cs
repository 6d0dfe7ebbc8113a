/*
 * Holds the current server environment, which starts at Prod, and raises ServerEnvironmentChanged
 * each time it is set. Initialize prefers a command-line value over the one in the general config
 * and doesn't write that value back. The public setter stores the new value in the config before
 * notifying. The event fires even when the value is unchanged, and handlers attached after
 * Initialize miss its first notification.
 */
using System;
using InteropDependencies.DevStageLive;
using WPFCommonFiles.DataTypes;

namespace WPFCommonFiles.DevStageLive
{
    public class ServerEnvironmentManager : IServerEnvironmentManager
    {
        private readonly IEditorConfig _editorConfig;
        private ServerEnvironment _serverEnvironment = ServerEnvironment.Prod;

        public ServerEnvironmentManager(IEditorConfig editorConfig)
        {
            _editorConfig = editorConfig ?? throw new ArgumentNullException(nameof(editorConfig));
        }

        public void Initialize(ServerEnvironment? commandLineServerEnvironment)
        {
            var serverEnvironment = commandLineServerEnvironment ?? _editorConfig.GeneralConfig.ServerEnvironment;
            SetServerEnvironmentAndNotify(serverEnvironment);
        }

        public ServerEnvironment ServerEnvironment
        {
            get => _serverEnvironment;
            set
            {
                _editorConfig.GeneralConfig.ServerEnvironment = value;
                SetServerEnvironmentAndNotify(value);
            }
        }

        /// <summary>
        /// The lowercased member name; for example, Prod gives "prod".
        /// </summary>
        public string ServerEnvironmentName => ServerEnvironment.ToString().ToLowerInvariant();

        private void SetServerEnvironmentAndNotify(ServerEnvironment serverEnvironment)
        {
            _serverEnvironment = serverEnvironment;
            TriggerUpdateForServerEnvironment(serverEnvironment);
        }

        public event EventHandler<ServerEnvironmentChangedEventArgs> ServerEnvironmentChanged;

        private void TriggerUpdateForServerEnvironment(ServerEnvironment newServerEnvironment)
        {
            ServerEnvironmentChanged?.Invoke(this, new ServerEnvironmentChangedEventArgs(newServerEnvironment));
        }
    }
}
