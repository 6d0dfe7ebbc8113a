/*
 * Immutable set of choices for one production run: the output path, whether captions are rendered,
 * and a pair of long values giving the range.
 */
using System;

namespace WPFCommonFiles.Production
{
    public class ProductionOptions
    {
        public ProductionOptions(
            string outputFilePath,
            bool shouldRenderCaptions,
            Tuple<long, long> range)
        {
            OutputFilePath = outputFilePath;
            ShouldRenderCaptions = shouldRenderCaptions;
            Range = range;
        }

        public string OutputFilePath { get; }
        public bool ShouldRenderCaptions { get; }
        public Tuple<long, long> Range { get; }

        /// <summary>
        /// Valid exactly when OutputFilePath contains a non-whitespace character, so null, "" and "
        /// " are all invalid; no other field is checked.
        /// </summary>
        public bool IsValid()
        {
            if (string.IsNullOrWhiteSpace(OutputFilePath))
                return false;

            return true;
        }
    }
}
