/*
 * Drives a dialog that asks whether to keep the prior editing rate or raise it to a new one. The
 * constructor sets up the reusable dialog with a single Continue button, no secondary action and
 * no close button, and stores both rates. The two choice texts are formatted from those rates on
 * each read, and the user's choice and remember flag are bindable properties.
 */
using System.Windows;
using NeverTranslateNS;
using WPFCommonFiles.ViewModel;
using WPFSharedFiles.Dialogs;
using WPFElementsRes.Properties;


namespace WPFCommonFiles.Features.HighFrameRate
{
    public class IncreaseEditingRateViewModel : ReusableDialogViewModel
    {
        public IncreaseEditingRateViewModel(int priorEditingRate, int potentialNewEditingRate)
            :base()
        {
            PrimaryButtonText = Resources.IDS_Continue;
            ShowSecondaryActionButton = false;
            ShowWindowCloseButton = false;
            // Left, top, right, bottom: only a 10-unit gap at the top.
            Margin = new Thickness(0, 10, 0, 0);
            PriorEditingRate = priorEditingRate;
            PotentialNewEditingRate = potentialNewEditingRate;
        }

        private IncreaseEditingRateChoice _choice;
        public IncreaseEditingRateChoice IncreaseRateChoice
        {
            get { return _choice; }
            set { SetProperty(ref _choice, value); }
        }

        private bool _rememberSelection;
        public bool RememberSelection
        {
            get { return _rememberSelection; }
            set { SetProperty(ref _rememberSelection, value); }
        }

        public string KeepEditingRateChoiceText
        {
            get { return string.Format(Resources.IDS_HighFrame_KeepEditingRate, PriorEditingRate); }
        }

        public string IncreaseEditingRateChoiceText
        {
            get { return string.Format(Resources.IDS_HighFrame_ConvertProjectEditingRate, PotentialNewEditingRate); }
        }

        public int PriorEditingRate {get; private set;}
        public int PotentialNewEditingRate {get; private set;}
    }
}
