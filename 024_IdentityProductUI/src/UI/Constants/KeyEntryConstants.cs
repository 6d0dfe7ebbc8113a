/*
 * Key entry limits: 25 key characters, or 29 with four separating dashes, plus the trial extension
 * word.
 */
namespace UI.Constants
{
    public static class KeyEntryConstants
    {
        public const string TrialExtensionText = "reset";
        public const int KeyLengthCharacters = 25;
        public const int FormattedKeyLengthCharacters = 29;
    }
}
