/*
 * Results of paste and of copy or cut, where each group has its own no-error value: PasteErrorNone
 * or CopyOrCutErrorNone.
 */
namespace WPFCommonFiles.DataTypes
{
    public enum CopyPasteErrorType
    {
        PasteErrorNone,
        NoValidAssetForPaste,
        NoMediaSelected,
        NonVisualMediaSelected,
        NotEnoughRoom,

        CopyOrCutErrorNone,
        SelectionAcrossMixerForCopyOrCut,

        NotAllAnimationsOnSameMedia,

        RangeSelectionHasNoCopyableMedia
    }
}
