/*
 * Shared constants: a trial-extension text and two key-length character counts.
 */
namespace Identity.Product.UI
{
	public static class Constants
	{
		public const string TrialExtensionText = "reset";
		public const int KeyLengthCharacters = 25;
		public const int FormattedKeyLengthCharacters = 29;
	}
}
