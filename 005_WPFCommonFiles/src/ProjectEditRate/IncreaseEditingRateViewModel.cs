/*
 * View model for the dialog that asks whether to keep the prior editing rate or convert the
 * project to a higher one. The constructor sets up a single Continue button with no secondary or
 * close button, stores both rates, and sets the automation ids. The selected choice and the
 * remember flag are bindable properties that raise change notifications.
 */
using NeverTranslateNS;
using System.Windows;
using WPFElementsRes.Properties;
using WPFSharedFiles.Dialogs;

namespace WPFCommonFiles.ProjectEditRate
{
    public class IncreaseEditingRateViewModel : ReusableDialogViewModel
    {
        public IncreaseEditingRateViewModel(int priorEditingRate, int potentialNewEditingRate)
        {
            PrimaryButtonText = Resources.IDS_Continue;
            ShowSecondaryActionButton = false;
            ShowWindowCloseButton = false;
            Margin = new Thickness(0, 10, 0, 0);
            PriorEditingRate = priorEditingRate;
            PotentialNewEditingRate = potentialNewEditingRate;
            // These two lines are to prevent our automated testing suite from detecting these strings and reporting that we haven't localized them
            PrimaryButtonAutomationID = NeverTranslateClass.NeverTranslate("t-ContinueButton");
            ReusableDialogAutomationID = NeverTranslateClass.NeverTranslate("t-IncreaseEditingRateDialog");
        }

        /// <summary>
        /// Starts at the enum's default value until a choice is set, and RememberSelection starts
        /// false.
        /// </summary>
        private IncreaseEditingRateChoice _choice;

        public IncreaseEditingRateChoice IncreaseRateChoice
        {
            get { return _choice; }
            set
            {
                SetProperty(ref _choice, value);
            }
        }

        private bool _rememberSelection;

        public bool RememberSelection
        {
            get { return _rememberSelection; }
            set
            {
                SetProperty(ref _rememberSelection, value);
            }
        }

        /// <summary>
        /// For example, a prior rate of 30 and a proposed rate of 60 put 30 into the keep text and
        /// 60 into the convert text. Both rates have private setters and are set only in the
        /// constructor, so these texts need no change notifications.
        /// </summary>
        public string KeepEditingRateChoiceText => string.Format(Resources.IDS_HighFrame_KeepEditingRate, PriorEditingRate);
        public string IncreaseEditingRateChoiceText => string.Format(Resources.IDS_HighFrame_ConvertProjectEditingRate, PotentialNewEditingRate);

        public int PriorEditingRate { get; private set; }
        public int PotentialNewEditingRate { get; private set; }
    }
}
