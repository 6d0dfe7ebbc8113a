using System;
using System.Text.RegularExpressions;
using NeverTranslateNS;

namespace CamtasiaRecorder.FileManager
{
    /// <summary>
    /// Builds a file name from a date, replacing characters that are invalid in file names.
    /// </summary>
    public static class TrecNameGenerator
    {
        public static string Generate(DateTime date, System.Globalization.CultureInfo cultureInfo)
        {
            // The general format gives text such as "3/14/2024 1:05:09 PM", which becomes "Rec
            // 3-14-2024-1-05-09-PM.trec".
            var dtStr = date.ToString(NeverTranslateClass.NeverTranslate("G"), cultureInfo);
            
            //Replace anything that is not an alphanumeric character with a hyphen
            var nonAlphanumericRegex = new Regex(NeverTranslateClass.NeverTranslate(@"[^a-zA-Z0-9 -]"));

            dtStr = nonAlphanumericRegex.Replace(dtStr, NeverTranslateClass.NeverTranslate(@"-"));

            //Replace any whitespaces with a single hyphen
            var whitespaceRegex = new Regex(NeverTranslateClass.NeverTranslate(@"\s+"));
            dtStr = whitespaceRegex.Replace(dtStr, NeverTranslateClass.NeverTranslate(@"-"));

            //Now consolidate ALL hyphens that are sequential into just one
            var hyphenRunRegex = new Regex(NeverTranslateClass.NeverTranslate(@"-+"));
            dtStr = hyphenRunRegex.Replace(dtStr, NeverTranslateClass.NeverTranslate(@"-")).Trim('-');

            return NeverTranslateClass.NeverTranslate("Rec ") + dtStr + ".trec";
        }
    }
}
