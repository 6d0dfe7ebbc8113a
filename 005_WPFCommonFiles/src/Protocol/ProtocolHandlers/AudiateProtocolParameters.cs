/*
 * Holds the path, query key and accepted host values used to recognize audio import protocol
 * strings.
 */
using NeverTranslateNS;

namespace WPFCommonFiles.Protocol.ProtocolHandlers
{
	public static class AudiateProtocolParameters
	{
		public static string ProtocolPath
			=> NeverTranslateClass.NeverTranslate(@"obsadexAudioImport");

		public static string ProtocolDataPath
			=> NeverTranslateClass.NeverTranslate(@"protocolDataPath");

		public static string VersionKey
			=> NeverTranslateClass.NeverTranslate(@"host");

		/// <summary>
		/// Each access builds a new array. ProtocolParser.IsCompatibleProtocolVersion matches these
		/// against the URI host.
		/// </summary>
		public static string[] CompatibleVersions
			=> new []{ NeverTranslateClass.NeverTranslate(@"v2"), NeverTranslateClass.NeverTranslate(@"v3"), NeverTranslateClass.NeverTranslate(@"v4") };
	}
}
