/*
 * Kinds of text piece, with Unknown as the default zero value.
 */
namespace WPFCamtasia.FlowDocumentUtil
{
    public enum TextPieceType
    {
        Unknown,
        Run,
        LineBreak,
        InlineUIElement,
        ParagraphEnd
    }
}
