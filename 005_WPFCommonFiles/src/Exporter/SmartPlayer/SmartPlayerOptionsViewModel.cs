/*
 * Backs the Smart Player options dialog. It offers fixed lists of controller themes, end-of-video
 * actions, start thumbnail choices, skip durations and caption styles, and edits one
 * ExporterSmartPlayerOptionsData. The browse command lets the user pick a custom thumbnail image
 * through the file dialog wrapper. Initialize must be called after the data is loaded and before
 * the dialog shows, because it replaces each stored selection with the matching list item and
 * reads which captions, quizzes, markers and screen text the project has.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using InteropDependencies.Project;
using NeverTranslateNS;
using Prism.Commands;
using WPFCommonFiles.Interfaces;
using WPFElementsRes.Properties;
using WPFSharedFiles.Dialogs;

namespace WPFCommonFiles.Exporter.SmartPlayer
{
    public class SmartPlayerOptionsViewModel : ReusableDialogViewModel
    {
        private readonly IProjectInfoGate _projectInfoGate;
        private readonly IOpenFileDialogWrapper _openFileDialogWrapper;

        public DelegateCommand BrowseForThumbnailCommand { get; }

        /// <summary>
        /// Created once and read-only, so callers fill this instance in place before calling
        /// Initialize.
        /// </summary>
        public ExporterSmartPlayerOptionsData SmartPlayerOptionsData { get; } = new ExporterSmartPlayerOptionsData();

        public SmartPlayerOptionsViewModel(IProjectInfoGate projectInfoGate,
            IOpenFileDialogWrapper openFileDialogWrapper)
        {
            // Both services are required; a null argument throws ArgumentNullException at
            // construction.
            _projectInfoGate = projectInfoGate ?? throw new ArgumentNullException(nameof(projectInfoGate));
            _openFileDialogWrapper = openFileDialogWrapper ?? throw new ArgumentNullException(nameof(openFileDialogWrapper));
            EnablePrimaryButtonAsDefault = false;
            HeaderText = Resources.IDS_Smart_Player_Options_Dialog_Header;
            PrimaryButtonText = Resources.IDS_OK;
            SecondaryButtonText = Resources.IDS_Cancel;
            // The command has no can-execute check, so it is always enabled.
            BrowseForThumbnailCommand = new DelegateCommand(BrowseForThumbnail);

            // Each list holds new item instances, and the selections on SmartPlayerOptionsData
            // stay separate objects until Initialize swaps them for these. Dusk and Dawn are the
            // only themes offered.
            ControllerThemeCollection = new ObservableCollection<SmartPlayerControllerThemeItem>
            {
                new SmartPlayerControllerThemeItem
                {
                    Theme = InteropDependencies.Production.SmartPlayerControllerTheme.Dusk
                },
                new SmartPlayerControllerThemeItem
                {
                    Theme = InteropDependencies.Production.SmartPlayerControllerTheme.Dawn
                }
            };

            AfterVideoOptionCollection = new ObservableCollection<SmartPlayerAfterVideoOptionItem>
            {
                new SmartPlayerAfterVideoOptionItem
                {
                    // The four end-of-video actions appear in the selector in this order.
                    Option = InteropDependencies.Production.SmartPlayerAfterVideoOption.StopWithReplayButton,
                },
                new SmartPlayerAfterVideoOptionItem
                {
                    Option = InteropDependencies.Production.SmartPlayerAfterVideoOption.Stop
                },
                new SmartPlayerAfterVideoOptionItem
                {
                    Option = InteropDependencies.Production.SmartPlayerAfterVideoOption.LoopPlayback
                },
                new SmartPlayerAfterVideoOptionItem
                {
                    Option = InteropDependencies.Production.SmartPlayerAfterVideoOption.GoToUrl
                }
            };

            StartThumbnailOptionCollection = new ObservableCollection<SmartPlayerStartThumbnailOptionItem>
            {
                new SmartPlayerStartThumbnailOptionItem
                {
                    ThumbnailOption = InteropDependencies.Production.SmartPlayerStartThumbnailOption.Auto,
                },
                new SmartPlayerStartThumbnailOptionItem
                {
                    ThumbnailOption = InteropDependencies.Production.SmartPlayerStartThumbnailOption.Custom,
                }
            };

            // Skip lengths run from 5 to 30 seconds in steps of 5; a stored value outside these
            // six makes Initialize throw.
            SkipDurationCollection = new ObservableCollection<SmartPlayerSkipDurationItem>
            {
                new SmartPlayerSkipDurationItem
                {
                    SkipDuration = 5
                },
                new SmartPlayerSkipDurationItem
                {
                    SkipDuration = 10
                },
                new SmartPlayerSkipDurationItem
                {
                    SkipDuration = 15
                },
                new SmartPlayerSkipDurationItem
                {
                    SkipDuration = 20
                },
                new SmartPlayerSkipDurationItem
                {
                    SkipDuration = 25
                },
                new SmartPlayerSkipDurationItem
                {
                    SkipDuration = 30
                }
            };

            // UnderVideoCaptions is the only style that adds a caption area under the video.
            CaptionTypesCollection = new ObservableCollection<SmartPlayerCaptionTypeItem>
            {
                new SmartPlayerCaptionTypeItem
                {
                    CaptionStyle = InteropDependencies.Production.SmartPlayerCaptionType.ClosedCaptions,
                },
                new SmartPlayerCaptionTypeItem
                {
                    CaptionStyle = InteropDependencies.Production.SmartPlayerCaptionType.BurnedCaptions,
                },
                new SmartPlayerCaptionTypeItem
                {
                    CaptionStyle = InteropDependencies.Production.SmartPlayerCaptionType.UnderVideoCaptions,
                }
            };
        }

        public ObservableCollection<SmartPlayerControllerThemeItem> ControllerThemeCollection { get; }

        public ObservableCollection<SmartPlayerAfterVideoOptionItem> AfterVideoOptionCollection { get; }

        public ObservableCollection<SmartPlayerStartThumbnailOptionItem> StartThumbnailOptionCollection { get; }

        /// <summary>
        /// Same pattern as the other filter parts but without the trailing pipe, so the combined
        /// filter string does not end with a separator.
        /// </summary>
        private const string _categoryCompositionString = "{0} ({1})|{2}";
        private void BrowseForThumbnail()
        {
            // The dialog is created before its title, selection mode and filter are set.
            _openFileDialogWrapper.CreateFileDialog();
            _openFileDialogWrapper.Title = Resources.IDS_Smart_Player_Options_Dialog_Add_Custom_First_Frame_Title;
            _openFileDialogWrapper.Multiselect = false;
            _openFileDialogWrapper.FilterIndex = 0;
            // Builds three label and pattern pairs joined by pipes, such as PNG (*.png)|*.png|.
            // Commas in the shown list become semicolons in the pattern, because the filter syntax
            // separates patterns with semicolons.
            _openFileDialogWrapper.Filter = string.Format(NeverTranslateClass.NeverTranslate("{0} ({1})|{2}|"),
                                                Resources.IDS_Import_Image_Files, "*.jpg,*.jpeg,*.png", "*.jpg,*.jpeg,*.png".Replace(',', ';')) +
                                            string.Format(NeverTranslateClass.NeverTranslate("{0} ({1})|{2}|"),
                                                NeverTranslateClass.NeverTranslate("PNG"), "*.png", "*.png") +
                                            string.Format(_categoryCompositionString, NeverTranslateClass.NeverTranslate("JPEG"),
                                                "*.jpg,*.jpeg", "*.jpg,*.jpeg".Replace(',', ';'));

            // A cancelled dialog leaves ThumbnailFile unchanged.
            if (!_openFileDialogWrapper.ShowDialog())
                return;

            // Multiselect is off, so FileName holds the single chosen path.
            SmartPlayerOptionsData.ThumbnailFile = _openFileDialogWrapper.FileName;
        }

        public ObservableCollection<SmartPlayerSkipDurationItem> SkipDurationCollection { get; }

        public ObservableCollection<SmartPlayerCaptionTypeItem> CaptionTypesCollection { get; }

        public void Initialize()
        {
            // Each stored selection is replaced by the list instance holding the same value, so
            // the bound selectors show it as selected. First throws InvalidOperationException when
            // a stored value is not in its list, for example a 7-second skip.
            SmartPlayerOptionsData.SelectedControllerTheme =
                ControllerThemeCollection.First(th => th.Theme == SmartPlayerOptionsData.SelectedControllerTheme.Theme);

            SmartPlayerOptionsData.SelectedAfterVideoOption =
                AfterVideoOptionCollection.First(av => av.Option == SmartPlayerOptionsData.SelectedAfterVideoOption.Option);

            SmartPlayerOptionsData.SelectedStartThumbnailOption =
                StartThumbnailOptionCollection.First(o => o.ThumbnailOption ==
                    SmartPlayerOptionsData.SelectedStartThumbnailOption.ThumbnailOption);

            SmartPlayerOptionsData.SelectedSkipDurationItem =
                SkipDurationCollection.First(d => d.SkipDuration ==
                    SmartPlayerOptionsData.SelectedSkipDurationItem.SkipDuration);

            SmartPlayerOptionsData.SelectedCaptionStyle =
                CaptionTypesCollection.First(c => c.CaptionStyle == SmartPlayerOptionsData.SelectedCaptionStyle.CaptionStyle);

            // The availability flags are read from the current project each time Initialize runs.
            SmartPlayerOptionsData.HasCaptions = _projectInfoGate.HasCaptions();
            SmartPlayerOptionsData.HasQuizzes = _projectInfoGate.HasQuizzes();
            SmartPlayerOptionsData.HasMarkers = _projectInfoGate.HasMarkers();
            // The output is searchable when captions, markers or screen text exist, and quizzes do
            // not count. HasScreenText is only queried when the first two are false.
            SmartPlayerOptionsData.IsSearchable = SmartPlayerOptionsData.HasCaptions ||
                                                  SmartPlayerOptionsData.HasMarkers ||
                                                  _projectInfoGate.HasScreenText();
        }
    }
}
