/*
 * Dialog content for raising the editing rate. It creates its own view model from the prior and
 * proposed rates and reads the user's answers back from that view model.
 */
using NeverTranslateNS;
using System.Windows;
using WPFElementsRes.Properties;
using WPFSharedFiles.Dialogs;

namespace WPFCommonFiles.ProjectEditRate
{
    public partial class IncreaseEditingRateContent : ReusableDialogContent
    {

        public IncreaseEditingRateContent(int priorEditingRate, int potentialNewEditingRate)
        {
            InitializeComponent();
            ViewModel = new IncreaseEditingRateViewModel(priorEditingRate, potentialNewEditingRate);
        }

        /// <summary>
        /// ViewModel must still be an IncreaseEditingRateViewModel; if it has been replaced by
        /// another type, the as cast yields null and this read throws.
        /// </summary>
        public bool RememberSelection()
        {
            return (ViewModel as IncreaseEditingRateViewModel).RememberSelection;
        }

        public IncreaseEditingRateChoice IncreaseRateChoice()
        {
            return (ViewModel as IncreaseEditingRateViewModel).IncreaseRateChoice;
        }
    }
}
