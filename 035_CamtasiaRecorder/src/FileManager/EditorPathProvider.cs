/*
 * Finds the editor executable from an InstallExe value under a registry key and falls back to a
 * fixed Program Files path. A path read without an exception is cached on the instance for later
 * calls.
 */
using EditionConstantsCS;
using NeverTranslateNS;
using System;
using System.IO;
using WPFSharedFiles;
using WPFSharedFiles.Extensions;
using SharedManagedTypes.Logging;

namespace CamtasiaRecorder.FileManager
{
	public class EditorPathProvider : IEditorPathProvider
	{
		private string _editorExePath;
		private IErrorLogger _errorLogger;

		public static string DefaultEditorExePath()
		{
			return Path.Combine(new string[] {
				ProgramInfo.GetProgramFilesPath(),
				"ObsaDex",
				"Camtasia"+NeverTranslateClass.NeverTranslate(" "+ "20")+"23",
				"CamtasiaStudio.exe",
			});
		}

		public EditorPathProvider(IErrorLogger errorLogger)
		{
			_errorLogger = errorLogger ?? throw new ArgumentNullException(nameof(errorLogger));
		}

		public string EditorExePath(IRegistryKey registryKey)
		{
			// An empty cache means a registry read either has not happened or threw, so the lookup
			// runs again.
			if(!string.IsNullOrEmpty(_editorExePath))
			{
				return _editorExePath;
			}

			string keyPath = RegistryKeyPathProvider.CamtasiaRegistryKeyPath;
			string exePath = DefaultEditorExePath();

			IRegistryKey localKey = null;
			try
			{
				localKey = registryKey.OpenSubKey(keyPath, false);
				// A missing key (null) or a missing or null value yields the default path, which
				// is still cached.
				exePath = Convert.ToString(localKey?.GetValue("InstallExe", exePath) ?? exePath);
				_editorExePath = exePath;
			}
			catch (SystemException ex)
			{
				_errorLogger.LogException(ex);
			}
			finally
			{
				// Closing in finally releases the key even when the read throws.
				localKey?.Close();
			}

			return exePath;
		}
	}
}
