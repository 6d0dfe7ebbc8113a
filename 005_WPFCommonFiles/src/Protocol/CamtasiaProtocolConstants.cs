/*
 * Supplies the URI scheme that protocol handlers compare incoming protocol strings against.
 */
using NeverTranslateNS;

namespace WPFCommonFiles.Protocol
{
	public static class CamtasiaProtocolConstants
	{
		public static string ProtocolScheme
		{
			get { return NeverTranslateClass.NeverTranslate("obsadexcamtasia"); }
		}
	}
}
