/*
 * Asks the user, in a modal dialog, whether to raise the editing rate after high frame rate media
 * is added, and writes the answer back into the event arguments. The public method seeds the
 * remember flag from the args, and the private helper shows the dialog and updates that flag by
 * ref. The helper's bool result becomes AdjustEditingRate.
 */
using InteropDependencies;
using InteropDependencies.Timeline;
using WPFCommonFiles.ProjectEditRate;
using WPFSharedFiles.Dialogs;

namespace WPFCommonFiles.UI {
    public static class ShowIncreaseEditingRateDlg
    {
        public static void ShowHighFrameRateIncraseEditingRateDlg(HighFrameRateMessageEventArgs args)
        {
            bool use29Rate = false;
            bool rememberSelection = args.RememberSelection;
            // Only an explicit IncreaseEditingRate choice sets the flag; any other choice leaves
            // it false.
            if (ShowHighFrameRateMediaAddedWnd(ref rememberSelection, args.PriorEditingRate, args.PotentialNewEditingRate))
                use29Rate = true;

            args.RememberSelection = rememberSelection;
            args.AdjustEditingRate = use29Rate;
        }


        private static bool ShowHighFrameRateMediaAddedWnd(
            ref bool rememberSelection,
            int priorEditingRate,
            int potentialNewEditingRate)
        {
            var dialogContent = new IncreaseEditingRateContent(priorEditingRate, potentialNewEditingRate);
            ReusableDialog.ShowModal(dialogContent, false);
            
            // Read after ShowModal returns, so the flag holds what the dialog's content reports at
            // that point.
            rememberSelection = dialogContent.RememberSelection();

            return dialogContent.IncreaseRateChoice() ==
                   IncreaseEditingRateChoice.IncreaseEditingRate;
        }
        
    } 
}
