using System.IO;
using PluginCommon.Utils;
using PreferenceManager = PluginCommon.Utils.PreferencesManager<Zoom.Preferences>;

namespace Zoom {
	/// <summary>
	/// This class manages the plugin preferences. It is a wrapper around the generic
	/// PreferencesManager from PluginCommon, which stores the preferences in an XML file.
	/// </summary>
	internal static class PreferencesManager {
		private const string _xmlFileName = "ZoomSettings.xml";
		private static string _pathWithFileName;
		private static string _directory;
		private static PreferenceManager _prefManager;

		/// <summary>
		/// Must run before any other member; until then _prefManager is null and every call throws.
		/// </summary>
		public static void Initialize(string directory) {
			_directory = directory;
			_pathWithFileName = Path.Combine(_directory, _xmlFileName);

			_prefManager = new PreferenceManager(_pathWithFileName);
		}

		public static Preferences Preferences => _prefManager.Preferences;

		// Just wrappers of the wrapper here...
		public static void Read() {
			_prefManager.Read();
		}

		public static bool Write() {
			return _prefManager.Write();
		}

		/// <summary>
		/// Restores defaults in memory first, then persists them; the result of the write is
		/// discarded.
		/// </summary>
		public static void ClearPreferences() {
			_prefManager.Preferences.SetDefaults();
			PreferencesManager.Write();
		}
	}
}
