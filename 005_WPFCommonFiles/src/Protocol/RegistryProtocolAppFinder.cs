using System;
using System.Text.RegularExpressions;
using SystemInterface.IO;
using SystemInterface.Microsoft.Win32;

namespace WPFCommonFiles.Protocol
{
	/// <summary>
	/// Finds the executable registered for a URL scheme under HKEY_CLASSES_ROOT.
	/// </summary>
	public class RegistryProtocolAppFinder : IProtocolAppFinder
	{
		private const string URLProtocolValueName = "URL Protocol";
		private const string CommandKey = @"shell\open\command";
		private const string Pattern = @""".*?""";

		private readonly IRegistry _registry;
		private readonly IFile _file;

		public RegistryProtocolAppFinder(IRegistry registry, IFile file)
		{
			_registry = registry ?? throw new ArgumentNullException(nameof(registry));
			_file = file ?? throw new ArgumentNullException(nameof(file));
		}

		/// <summary>
		/// Determines if the Camtasia app that is associated with the specific protocol can be found on the file system.
		/// </summary>
		public bool IsAppForProtocolInstalled(string protocolScheme)
		{
			// An empty path from GetAppPath is passed to Exists, which is expected to report
			// false.
			var filePath = GetAppPath(protocolScheme);
			return _file.Exists(filePath);
		}
		
		/// <summary>
		/// Attempts to get the path to app associated with the given protocol.
		/// If the app isn't found, it will return an empty string.
		/// </summary>
		public string GetAppPath(string protocolScheme)
		{
			var protocolKey = _registry.ClassesRoot.OpenSubKey(protocolScheme);
			// A key without the "URL Protocol" value is not a URL handler, so it counts as not
			// found.
			if (protocolKey == null || protocolKey.GetValue(URLProtocolValueName) == null)
				return string.Empty;

			// The empty name reads the key's default value, the command line.
			var protocolValue = (string) protocolKey.OpenSubKey(CommandKey)?.GetValue(String.Empty);
			if (string.IsNullOrEmpty(protocolValue))
				return string.Empty;

			var quotations = new Regex(Pattern);
			var matches = quotations.Matches(protocolValue);
			// Requires exactly two quoted parts, e.g. "C:\app.exe" "%1"; the first is the
			// executable path.
			if (matches.Count != 2)
				return string.Empty;

			// The match includes its quotes, so they are trimmed off.
			return matches[0].ToString().Trim('"');
		}
	}
}
