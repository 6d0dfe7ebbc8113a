/*
 * Regex tests for characters in a fixed list of Unicode blocks (CJK, Hangul, Thai and others),
 * plus single-character accessors.
 */
using NeverTranslateNS;
using System.Text.RegularExpressions;

namespace WPFCommonFiles.Extensions
{
	public static class StringExtensions
	{
		private const string cjkRegexFind = @"\p{IsHalfwidthandFullwidthForms}|\p{IsThai}|\p{IsCJKRadicalsSupplement}|\p{IsKangxiRadicals}|\p{IsIdeographicDescriptionCharacters}|\p{IsCJKSymbolsandPunctuation}|\p{IsHiragana}|\p{IsKatakana}|\p{IsBopomofo}|\p{IsHangulCompatibilityJamo}|\p{IsKanbun}|\p{IsBopomofoExtended}|\p{IsKatakanaPhoneticExtensions}|\p{IsCJKCompatibility}|\p{IsCJKUnifiedIdeographsExtensionA}|\p{IsYijingHexagramSymbols}|\p{IsCJKUnifiedIdeographs}|\p{IsYiSyllables}|\p{IsYiRadicals}|\p{IsHangulSyllables}|\p{IsCJKCompatibilityIdeographs}|\p{IsVariationSelectors}|\p{IsCombiningHalfMarks}|\p{IsCJKCompatibilityForms}";
		private const string newLineRegex = @"^[\r\n]+$";

		public static bool IsLetterBasedLanguageCharacter(this string stringToCheck)
		{
			// The block list is wrapped into a negated character class with string.Format and
			// passed through NeverTranslateClass.NeverTranslate before matching.
			return Regex.IsMatch(stringToCheck, NeverTranslateClass.NeverTranslate(string.Format("[^{0}]", cjkRegexFind)));
		}

		public static bool IsGlyphLangugeString(this string stringToCheck)
		{
			// True when any character anywhere in the string falls in a listed block, e.g. "abc字"
			// matches.
			return Regex.IsMatch(stringToCheck, cjkRegexFind);
		}

		public static bool IsLineFeed(this string stringToCheck)
		{
			// Matches only strings made entirely of CR and LF: "\r\n" is true, while "a\n" and ""
			// are false.
			return Regex.IsMatch(stringToCheck, newLineRegex);
		}

		public static string Last(this string stringToCheck)
		{
			// An empty string makes Substring throw ArgumentOutOfRangeException, here and in
			// First.
			return stringToCheck.Substring(stringToCheck.Length - 1, 1);
		}

		public static string First(this string stringToCheck)
		{
			return stringToCheck.Substring(0, 1);
		}
	}
}
