/*
 * String tests and helpers used with text: they check for characters inside or outside a set of
 * CJK, Thai, Yi and related Unicode blocks, or for text made only of line breaks, take the first
 * or last character, and swap a set of characters for one replacement.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using NeverTranslateNS;

namespace WPFCamtasia.Helpers
{
    public static class StringExtensions
    {
        /// <summary>
        /// Alternation of Unicode block names; a match anywhere means the string holds at least one
        /// character from these blocks.
        /// </summary>
        private const string cjkRegexFind = @"\p{IsHalfwidthandFullwidthForms}|\p{IsThai}|\p{IsCJKRadicalsSupplement}|\p{IsKangxiRadicals}|\p{IsIdeographicDescriptionCharacters}|\p{IsCJKSymbolsandPunctuation}|\p{IsHiragana}|\p{IsKatakana}|\p{IsBopomofo}|\p{IsHangulCompatibilityJamo}|\p{IsKanbun}|\p{IsBopomofoExtended}|\p{IsKatakanaPhoneticExtensions}|\p{IsCJKCompatibility}|\p{IsCJKUnifiedIdeographsExtensionA}|\p{IsYijingHexagramSymbols}|\p{IsCJKUnifiedIdeographs}|\p{IsYiSyllables}|\p{IsYiRadicals}|\p{IsHangulSyllables}|\p{IsCJKCompatibilityIdeographs}|\p{IsVariationSelectors}|\p{IsCombiningHalfMarks}|\p{IsCJKCompatibilityForms}";
        private const string newLineRegex = @"^[\r\n]+$";
        public static bool IsLetterBasedLanguageCharacter(this string stringToCheck)
        {
            // Negated character class over the same blocks, so the result is true when at least
            // one character lies outside them: "a漢" gives true, while "漢字" and the empty string
            // give false.
            return Regex.IsMatch(stringToCheck, NeverTranslateClass.NeverTranslate(@"[^\p{IsHalfwidthandFullwidthForms}|\p{IsThai}|\p{IsCJKRadicalsSupplement}|\p{IsKangxiRadicals}|\p{IsIdeographicDescriptionCharacters}|\p{IsCJKSymbolsandPunctuation}|\p{IsHiragana}|\p{IsKatakana}|\p{IsBopomofo}|\p{IsHangulCompatibilityJamo}|\p{IsKanbun}|\p{IsBopomofoExtended}|\p{IsKatakanaPhoneticExtensions}|\p{IsCJKCompatibility}|\p{IsCJKUnifiedIdeographsExtensionA}|\p{IsYijingHexagramSymbols}|\p{IsCJKUnifiedIdeographs}|\p{IsYiSyllables}|\p{IsYiRadicals}|\p{IsHangulSyllables}|\p{IsCJKCompatibilityIdeographs}|\p{IsVariationSelectors}|\p{IsCombiningHalfMarks}|\p{IsCJKCompatibilityForms}]"));
        }
        public static bool IsGlyphLangugeString(this string stringToCheck)
        {
            return Regex.IsMatch(stringToCheck, cjkRegexFind);
        }

        public static bool IsLineFeed(this string stringToCheck)
        {
            // True only when the whole string is one or more carriage returns or line feeds; empty
            // text gives false because the class needs at least one character.
            return Regex.IsMatch(stringToCheck, newLineRegex);
        }

        public static string Last(this string stringToCheck)
        {
            // Requires a non-empty string; an empty one makes Substring throw.
            return stringToCheck.Substring(stringToCheck.Length - 1, 1);
        }

        public static string First(this string stringToCheck)
        {
            return stringToCheck.Substring(0, 1);
        }

        public static string ReplaceCharacters(this string inputString, IEnumerable<char> charactersToReplace, char replacementCharacter)
        {
            // Returns the input unchanged for null or empty text, a null character set or a null
            // replacement character; otherwise each listed character is replaced in turn.
            if (string.IsNullOrEmpty(inputString) || charactersToReplace == null || replacementCharacter == '\0')
            {
                return inputString;
            }
            foreach (var character in charactersToReplace)
            {
                inputString = inputString.Replace(character, replacementCharacter);
            }

            return inputString;
        }
    }
}
