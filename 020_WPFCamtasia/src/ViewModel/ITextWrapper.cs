using InteropDependencies.Captions;

namespace WPFCamtasia.ViewModel
{
    /// <summary>
    /// ITextWrapper is an interface describing testable entry points into a
    /// text wrapping class.
    /// </summary>
    public interface ITextWrapper
    {
        /// <summary>
        /// Using this text wrapper, Find the indexes of where
        /// to put line breaks across all avaliable space.
        /// </summary>
        /// <param name="richText">The rich text whose characters should be wrapped.</param>
        /// <param name="splitIndex">The index at which the text should be split.</param>
        /// <returns>A list of wrapped indexes.</returns>
        int[] WordWrapIndexes(RichText richText, ref int splitIndex );
    }
}   
