/*
 * Tracks which server environment (Dev, Stage or Live) the editor targets, and looks up URLs for
 * that environment in a JSON file in the user's application data under "ObsaDex". Setting
 * ServerEnvironment passes the value to the editor's URL launcher gate and raises
 * ServerEnvironmentChanged. The constructor does this once with the configured value. GetUrlForKey
 * reads the file on every call and indexes it first by key, then by environment name.
 * CreateServerConfigurationFile writes a dictionary of that same nesting.
 */
using System;
using System.Collections.Generic;
using InteropDependencies;
using IEditorInterop = WPFCommonFiles.Interfaces.IEditorInterop;
using InteropDependencies.DevStageLive;
using NeverTranslateNS;
using SystemInterface;
using SystemInterface.IO;
using WPFCommonFiles.DataTypes;
using System.IO;
using ServerEnvironment = InteropDependencies.DevStageLive.ServerEnvironment;

namespace WPFCommonFiles.EnvironmentTargeting
{
	public class ServerEnvironmentChangedEventArgs : EventArgs
	{
		public ServerEnvironment Server { get; }

		public ServerEnvironmentChangedEventArgs(ServerEnvironment server)
		{
			Server = server;
		}
	}

	public class ServerEnvironmentManager : IServerEnvironmentManager
	{
		private const string _serverEnvironmentFileName = "ServerEnvironmentConfig.json";
		private ServerEnvironment _serverEnvironment;

		private readonly IFile _file;
		private readonly IEnvironment _environment;
		private readonly IEditorInterop _editorInterop;
		private readonly IEditorConfig _editorConfig;
		
        public ServerEnvironment ServerEnvironment
		{
			get => _serverEnvironment;
			// Every assignment pushes the value to the gate and raises the event, even when the
			// value is unchanged.
			set
			{
				_serverEnvironment = value;
				TriggerUpdateForServerEnvironment(value);
			}
		}

		public event EventHandler<ServerEnvironmentChangedEventArgs> ServerEnvironmentChanged;

		/// <summary>
		/// Maps each environment to the property name looked up under each key in the config file.
		/// </summary>
		private readonly Dictionary<ServerEnvironment, string> _serverEnvironments = new Dictionary<ServerEnvironment, string>()
		{
			{ InteropDependencies.DevStageLive.ServerEnvironment.Dev, NeverTranslateClass.NeverTranslate("Dev") },
			{ InteropDependencies.DevStageLive.ServerEnvironment.Stage, NeverTranslateClass.NeverTranslate("Stage") },
			{ InteropDependencies.DevStageLive.ServerEnvironment.Live, NeverTranslateClass.NeverTranslate("Live") }
		};
		
		public ServerEnvironmentManager(IFile file, IEnvironment environment, IEditorInterop editorInterop, IEditorConfig editorConfig)
		{
			_file = file ?? throw new ArgumentNullException(nameof(file));
			_environment = environment ?? throw new ArgumentNullException(nameof(environment));
			_editorInterop = editorInterop ?? throw new ArgumentNullException(nameof(editorInterop));
			_editorConfig = editorConfig ?? throw new ArgumentNullException(nameof(editorConfig));

			// Assigned through the property so the URL launcher gate is set during construction;
			// no event subscribers can exist yet.
			ServerEnvironment = _editorConfig.GeneralConfig.ServerEnvironment;
		}

		private void TriggerUpdateForServerEnvironment(ServerEnvironment newServerEnvironment)
		{
			_editorInterop.GetUrlLauncherGate().SetServerEnvironment(newServerEnvironment);
			ServerEnvironmentChanged?.Invoke(this, new ServerEnvironmentChangedEventArgs(newServerEnvironment));
		}

		public string GetUrlForKey(string key)
		{
			if (!_file.Exists(GetConfigFilePath()))
			{
				return string.Empty;
			}

			// For example, with {"AssetStoreBaseUrl": {"Dev": "...", "Stage": "..."}} and Stage
			// selected, the key "AssetStoreBaseUrl" returns the Stage entry; a missing key or
			// environment entry returns an empty string, while malformed JSON is not caught here.
			dynamic serverTargetCollectionObject = Newtonsoft.Json.JsonConvert.DeserializeObject(_file.ReadAllText(GetConfigFilePath()));
			// An environment value not in the map throws KeyNotFoundException.
			var serverTargetType = _serverEnvironments[ServerEnvironment];

			return (serverTargetCollectionObject?[key]?[serverTargetType] ?? string.Empty);
		}

		public void CreateServerConfigurationFile(Dictionary<string, Dictionary<ServerEnvironment, string>> serverTargetLinkCollections)
		{
			// Any exception from serializing or writing is caught and dropped, so the caller gets
			// no signal and GetUrlForKey keeps reading whatever file, if any, already exists.
			try
			{
				var serializedObject = Newtonsoft.Json.JsonConvert.SerializeObject(serverTargetLinkCollections, Newtonsoft.Json.Formatting.Indented);
				_file.WriteAllText(GetConfigFilePath(), serializedObject);
			}
			catch
			{
			}
		}

		private string GetConfigFilePath()
		{
			return Path.Combine(
				_environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData),
				"ObsaDex",
				_serverEnvironmentFileName
			);
		}
	}
}
