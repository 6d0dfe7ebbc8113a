/*
 * Drives a reusable dialog with OK and Cancel buttons, where the user picks one interest category
 * and sets a check box. The constructor sets the header and buttons and starts on the first
 * category, unchecked. Both values raise change notifications through SetProperty.
 */
using System.Collections.ObjectModel;
using System.Linq;
using InteropDependencies;
using NeverTranslateNS;
using WPFElementsRes.Properties;
using WPFSharedFiles.Dialogs;

namespace WPFCamtasia.ViewModel
{
    public class GoldenFrameGeneratorDialogViewModel : ReusableDialogViewModel
    {
        #region fields

        private GFInterestType _selectedCategory;
        private bool _isChecked;

        #endregion fields

        #region constructor

        public GoldenFrameGeneratorDialogViewModel()
        {
            HeaderText = "GoldenFrameGenerator".NeverTranslate();
            ShowWindowCloseButton = true;
            ShowPrimaryActionButton = true;
            ShowSecondaryActionButton = true;
            PrimaryButtonText = Resources.IDS_OK;
            SecondaryButtonText = Resources.IDS_Cancel;
            // Starts on Diet, the first entry in the list below.
            SelectedCategory = IdentityCategories.First();
            IsChecked = false;
        }

        #endregion constructor

        #region Properties

        /// <summary>
        /// The expression body creates a new collection on every read, so changes made to a
        /// returned instance are not kept.
        /// </summary>
        public ObservableCollection<GFInterestType> IdentityCategories => new()
        {
            GFInterestType.Diet,
            GFInterestType.Exercise,
            GFInterestType.WeightLoss,
            GFInterestType.BodyBuilding,
            GFInterestType.FullyHealthy,
            GFInterestType.Attractiveness,
            GFInterestType.Rich,
            GFInterestType.Healthy,
            GFInterestType.VegaPants,
            GFInterestType.PositivityPower,
        };

        public GFInterestType SelectedCategory
        {
            get => _selectedCategory;
            set => SetProperty(ref _selectedCategory, value);
        }

        public bool IsChecked
        {
            get => _isChecked;
            set => SetProperty(ref _isChecked, value);
        }

        #endregion Properties
    }
}
