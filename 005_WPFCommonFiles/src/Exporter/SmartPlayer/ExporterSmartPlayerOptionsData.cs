using Newtonsoft.Json.Converters;
using Newtonsoft.Json;
using System;
using ObsaDex.Win32;
using Resources = WPFElementsRes.Properties.Resources;
using System.Drawing.Imaging;
using WPFElementsRes.Properties;
using SmartPlayerCaptionType = InteropDependencies.Production.SmartPlayerCaptionType;
using SmartPlayerControllerTheme = InteropDependencies.Production.SmartPlayerControllerTheme;
using SmartPlayerAfterVideoOption = InteropDependencies.Production.SmartPlayerAfterVideoOption;
using SmartPlayerStartThumbnailOption = InteropDependencies.Production.SmartPlayerStartThumbnailOption;
using NeverTranslateNS;
using static NeverTranslateNS.NeverTranslateClass;

namespace WPFCommonFiles.Exporter.SmartPlayer
{
    public class ExporterSmartPlayerOptionsData : ExporterSettingsData
    {
        #region Fields

        /// <summary>
        /// Unsaved flag for whether searching is possible at all; it gates SearchingAllowed but
        /// leaves the saved _searchable choice alone.
        /// </summary>
        private bool _isSearchable = true;
        private bool _hasCaptions = true;
        private bool _hasMarkers = true;
        private bool _hasQuizzes = true;

        /// <summary>
        /// Fixed controller bar height that UpdateEmbedSizeAfterUnderVideoCaptionsChanged adds on
        /// top of the proportional caption band.
        /// </summary>
        const int _controllerBarHeight = 44;
        private SmartPlayerControllerThemeItem _selectedControllerTheme = new SmartPlayerControllerThemeItem() { Theme = SmartPlayerControllerTheme.Dusk };
        private bool _autoHideControls = true;
        private SmartPlayerAfterVideoOptionItem _selectedAfterVideoOption = new SmartPlayerAfterVideoOptionItem() { Option = SmartPlayerAfterVideoOption.StopWithReplayButton };
        /// <summary>
        /// Target kept for the GoToUrl after-video choice; it stays stored whichever option is
        /// selected.
        /// </summary>
        private string _afterVideoUrl = NeverTranslate("https://www.vendor.example");
        private SmartPlayerStartThumbnailOptionItem _selectedStartThumbnailOption = new SmartPlayerStartThumbnailOptionItem() { ThumbnailOption = SmartPlayerStartThumbnailOption.Auto };
        private string _thumbnailFile = string.Empty;
        private bool _keepEmbedAspectRatio = true;
        /// <summary>
        /// Both start at zero until UpdateEmbedDimensions or the setters fill them; a zero old
        /// value makes the opposite setter use a ratio of 1.0.
        /// </summary>
        private int _embedWidth;
        private int _embedHeight;
        /// <summary>
        /// Extra height under the video for under-video captions plus the controller bar; zero
        /// whenever that band is off.
        /// </summary>
        private int _captionEmbedHeight;
        /// <summary>
        /// Default page title, formatted from a localized resource with a fixed name as its
        /// argument.
        /// </summary>
        private string _htmlTitle = string.Format(Resources.IDS_Smart_Player_Options_Dialog_Html_Title_Default, "Camtasia");
        private bool _allowFastForward = true;
        private bool _enableSkip = true;
        private SmartPlayerSkipDurationItem _selectedSkipDuration = new SmartPlayerSkipDurationItem() { SkipDuration = 10 };
        private bool _enableTableOfContents = true;
        private bool _searchable = true;
        /// <summary>
        /// Share of the embed height given to the under-video caption band; while it is zero only
        /// the controller bar height is added.
        /// </summary>
        private double _captionBarHeightProportion;
        private bool _enableCaptions = true;
        private SmartPlayerCaptionTypeItem _selectedCaptionStyle = new SmartPlayerCaptionTypeItem() { CaptionStyle = SmartPlayerCaptionType.ClosedCaptions };
        private bool _captionsInitiallyVisible;
        private bool _enableQuizzing = true;

        #endregion

        #region Properties

        /// <summary>
        /// Excluded from JSON because it describes the production rather than a user choice.
        /// </summary>
        [JsonIgnoreAttribute]
        public bool IsSearchable
        {
            get => _isSearchable;
            set
            {
                // The derived notification is raised only when SetProperty reports a change.
                if (SetProperty(ref _isSearchable, value))
                    //Raise the property for SearchingAllowed since its derived from IsSearchable
                    RaisePropertyChanged(nameof(SearchingAllowed));
            }
        }

        /// <summary>
        /// True only when the content is searchable and the user chose it; the setter writes the
        /// user's choice, so setting true while IsSearchable is false still reads back false.
        /// </summary>
        [JsonIgnoreAttribute]
        public bool SearchingAllowed
        {
            get => IsSearchable && Searchable;
            set => SetProperty(ref _searchable, value);
        }

        /// <summary>
        /// updates values that can't be bound via data binding
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public void UpdateEmbedDimensions(int width, int height)
        {
            // Fields are written directly, so the aspect-ratio coupling in the EmbedWidth and
            // EmbedHeight setters is skipped; notifications, including TotalEmbedHeight, are
            // raised by hand afterwards.
            _embedWidth = width;
            _embedHeight = height;
            RaisePropertyChanged(nameof(EmbedWidth));
            RaisePropertyChanged(nameof(EmbedHeight));
            RaisePropertyChanged(nameof(TotalEmbedHeight));
        }
        /// <summary>
        /// Recomputes CaptionEmbedHeight when under-video captions turn on or off; in this class it
        /// is called from the CaptionsAllowed and SelectedCaptionStyle setters.
        /// </summary>
        public void UpdateEmbedSizeAfterUnderVideoCaptionsChanged(bool underVideoCaptionsAreOn)
        {
            // Starts from the video height and becomes the overall embed height once the band is
            // added.
            var totalControllerBarHeight = EmbedHeight;

            if (underVideoCaptionsAreOn)
            {
                // The band is the proportion of the video height plus the fixed bar, rounded.
                // Example: height 480 and proportion 0.11 give 52.8 + 44 = 96.8, rounded to 97,
                // for a total of 577.
                totalControllerBarHeight += (int)Math.Round((CaptionBarHeightProportion * EmbedHeight) + _controllerBarHeight);

                //If this total is not divisible by 2 then increment by 1 so that the value is valid
                var newTotalHeight = totalControllerBarHeight % 2 == 0 ? totalControllerBarHeight : totalControllerBarHeight + 1;
                // Continuing the example, 577 is odd and becomes 578, so CaptionEmbedHeight is 98;
                // an even total such as 480 + 92 = 572 is kept and gives a band of 92.
                CaptionEmbedHeight = newTotalHeight - EmbedHeight;

                //If this increment changed the calculated value then we can't keep the same aspect ratio
                if (newTotalHeight != totalControllerBarHeight && KeepEmbedAspectRatio)
                {
                    // Clearing the lock also stops later EmbedWidth and EmbedHeight edits from
                    // rescaling the other dimension.
                    KeepEmbedAspectRatio = false;
                }
            }
            else
            {
                // With the band dropped, TotalEmbedHeight falls back to EmbedHeight.
                CaptionEmbedHeight = 0;
            }
        }

        /// <summary>
        /// Unsaved flag for whether the production has captions; it gates CaptionsAllowed without
        /// touching the saved EnableCaptions.
        /// </summary>
        [JsonIgnoreAttribute]
        public bool HasCaptions
        {
            get => _hasCaptions;
            set
            {
                if (SetProperty(ref _hasCaptions, value))
                    //Raise the property for CaptionsAllowed since its derived from HasCaptions
                    RaisePropertyChanged(nameof(CaptionsAllowed));
            }
        }

        /// <summary>
        /// Effective caption setting. Its setter writes the same _enableCaptions field as
        /// EnableCaptions, but because HasCaptions may be false, flipping the field does not always
        /// change this result.
        /// </summary>
        [JsonIgnoreAttribute]
        public bool CaptionsAllowed
        {
            get => HasCaptions && EnableCaptions;
            set
            {
                // The combined value is captured before the write so the check below can compare
                // it before and after.
                var currentCaptionsAllowed = CaptionsAllowed;

                if (SetProperty(ref _enableCaptions, value))
                {
                    //Raise the property for ClosedCaptionsEnabled since its derived from CaptionsAllowed
                    RaisePropertyChanged(nameof(ClosedCaptionsEnabled));
                    
                    //If under captions are being used and enable captions has changed
                    //update the embed size
                    if (SelectedCaptionStyle.CaptionStyle == SmartPlayerCaptionType.UnderVideoCaptions && 
                        (!currentCaptionsAllowed && CaptionsAllowed || currentCaptionsAllowed && !CaptionsAllowed))
                    {
                        // Reached only for under-video captions when the combined value actually
                        // flips; with HasCaptions false it stays false and the embed size is left
                        // alone.
                        UpdateEmbedSizeAfterUnderVideoCaptionsChanged(CaptionsAllowed);
                    }
                }
            }
        }

        /// <summary>
        /// Unsaved flag for whether the production has markers; it gates TableOfContentsAllowed.
        /// </summary>
        [JsonIgnoreAttribute]
        public bool HasMarkers
        {
            get => _hasMarkers;
            set
            {
                if (SetProperty(ref _hasMarkers, value))
                    //Raise the property for TableOfContentsAllowed since its derived from HasMarkers
                    RaisePropertyChanged(nameof(TableOfContentsAllowed));
            }
        }

        /// <summary>
        /// True only when markers exist and the table of contents is enabled; the setter writes the
        /// saved _enableTableOfContents field.
        /// </summary>
        [JsonIgnoreAttribute]
        public bool TableOfContentsAllowed
        {
            get => HasMarkers && EnableTableOfContents;
            set => SetProperty(ref _enableTableOfContents, value);
        }

        [JsonIgnoreAttribute]
        public bool HasQuizzes
        {
            get => _hasQuizzes;
            set
            {
                if (SetProperty(ref _hasQuizzes, value))
                {
                    //Raise the property for QuizzesAllowed since its derived from HasQuizzes
                    RaisePropertyChanged(nameof(QuizzesAllowed));
                }
            }
        }

        /// <summary>
        /// True only when the production has quizzes and quizzing is enabled; the setter writes the
        /// saved _enableQuizzing field.
        /// </summary>
        [JsonIgnoreAttribute]
        public bool QuizzesAllowed
        {
            get => HasQuizzes && EnableQuizzing;
            set => SetProperty(ref _enableQuizzing, value);
        }

        public SmartPlayerControllerThemeItem SelectedControllerTheme
        {
            get => _selectedControllerTheme;
            set => SetProperty(ref _selectedControllerTheme, value);
        }

        public bool AutoHideControls
        {
            get => _autoHideControls;
            set => SetProperty(ref _autoHideControls, value);
        }

        public SmartPlayerAfterVideoOptionItem SelectedAfterVideoOption
        {
            get => _selectedAfterVideoOption;
            set
            {
                if (SetProperty(ref _selectedAfterVideoOption, value))
                {
                    RaisePropertyChanged(nameof(IsAfterVideoUrl));
                }
            }
        }

        /// <summary>
        /// Derived from the selection and not saved; the SelectedAfterVideoOption setter re-raises
        /// it so bindings to it update.
        /// </summary>
        [JsonIgnoreAttribute]
        public bool IsAfterVideoUrl => SelectedAfterVideoOption.Option == SmartPlayerAfterVideoOption.GoToUrl;
   
        public string AfterVideoUrl
        {
            get => _afterVideoUrl;
            set => SetProperty(ref _afterVideoUrl, value);
        }

        public SmartPlayerStartThumbnailOptionItem SelectedStartThumbnailOption
        {
            get => _selectedStartThumbnailOption;
            set
            {
                if (SetProperty(ref _selectedStartThumbnailOption, value))
                {
                    RaisePropertyChanged(nameof(IsCustomThumbnail));
                }
            }
        }

        /// <summary>
        /// Derived from the selection and not saved; the SelectedStartThumbnailOption setter
        /// re-raises it so bindings to it update.
        /// </summary>
        [JsonIgnoreAttribute]
        public bool IsCustomThumbnail => SelectedStartThumbnailOption.ThumbnailOption == SmartPlayerStartThumbnailOption.Custom;

        public string ThumbnailFile
        {
            get => _thumbnailFile;
            set => SetProperty(ref _thumbnailFile, value);
        }

        /// <summary>
        /// While true, the EmbedWidth and EmbedHeight setters rescale the other dimension;
        /// UpdateEmbedSizeAfterUnderVideoCaptionsChanged may clear it.
        /// </summary>
        public bool KeepEmbedAspectRatio
        {
            get => _keepEmbedAspectRatio;
            set => SetProperty(ref _keepEmbedAspectRatio, value);
        }

        public int EmbedWidth
        {
            get => _embedWidth;
            set
            {
                // Ratio of new to old width, taken before the field is overwritten; an old width
                // of zero gives 1.0, so height is only rounded to even.
                var ratio = _embedWidth != 0 ? value / (double)_embedWidth : 1.0;

                if (SetProperty(ref _embedWidth, value))
                {
                    // Height is scaled and rounded to an even value through the field, not the
                    // EmbedHeight setter, so the two setters never call each other. Example:
                    // 1280x720 set to width 1000 gives ratio 0.78125, height 562.5, halved 281.25,
                    // rounded 281, doubled 562.
                    _embedHeight = (int)(_keepEmbedAspectRatio ? Math.Round(_embedHeight * ratio / 2) * 2 : _embedHeight);
                    RaisePropertyChanged(nameof(EmbedHeight));
                    RaisePropertyChanged(nameof(TotalEmbedHeight));
                }
            }
        }

        public int EmbedHeight
        {
            get => _embedHeight;
            set
            {
                var ratio = _embedHeight != 0 ? value / (double)_embedHeight : 1.0;

                if (SetProperty(ref _embedHeight, value))
                {
                    // Mirror of the width case: width becomes the even value nearest the scaled
                    // width, written to the field to avoid re-entering EmbedWidth.
                    _embedWidth = (int)(_keepEmbedAspectRatio ? Math.Round(_embedWidth * ratio / 2) * 2 : _embedWidth);
                    RaisePropertyChanged(nameof(EmbedWidth));
                    RaisePropertyChanged(nameof(TotalEmbedHeight));
                }
            }
        }

        [JsonIgnoreAttribute]
        public int CaptionEmbedHeight
        {
            get => _captionEmbedHeight;
            set
            {
                // TotalEmbedHeight and HasExtraCaptionEmbedHeight are announced even when
                // SetProperty finds no change.
                SetProperty(ref _captionEmbedHeight, value);
                RaisePropertyChanged(nameof(TotalEmbedHeight));
                RaisePropertyChanged(nameof(HasExtraCaptionEmbedHeight));
            }
        }

        [JsonIgnoreAttribute]
        public bool HasExtraCaptionEmbedHeight => CaptionEmbedHeight > 0;

        [JsonIgnoreAttribute]
        public int TotalEmbedHeight
        {
            // Video height plus the caption band. The setter subtracts the current band and goes
            // through EmbedHeight, so the aspect-ratio coupling applies. Example: 578 with a band
            // of 98 sets EmbedHeight to 480.
            get => EmbedHeight + CaptionEmbedHeight;
            set
            {
                EmbedHeight = value - _captionEmbedHeight;
            }
        }

        public bool DimensionIsValid()
        {
            // Valid only for width 640 to 4096, height 480 to 5012 and both even; the caption band
            // is not part of the check.
            return EmbedWidth >= 640d && EmbedWidth <= 4096d &&
                EmbedHeight >= 480d && EmbedHeight <= 5012d &&
                EmbedWidth % 2 == 0 && EmbedHeight % 2 == 0;
        }

        public string HtmlTitle
        {
            get => _htmlTitle;
            set => SetProperty(ref _htmlTitle, value);
        }

        public bool AllowFastForward
        {
            get => _allowFastForward;
            set => SetProperty(ref _allowFastForward, value);
        }

        public bool EnableSkip
        {
            get => _enableSkip;
            set => SetProperty(ref _enableSkip, value);
        }

        public SmartPlayerSkipDurationItem SelectedSkipDurationItem
        {
            get => _selectedSkipDuration;
            set => SetProperty(ref _selectedSkipDuration, value);
        }
        
        public bool EnableTableOfContents
        {
            get => _enableTableOfContents;
            set => SetProperty(ref _enableTableOfContents, value);
        }

        public bool Searchable
        {
            get => _searchable;
            set => SetProperty(ref _searchable, value);
        }

        /// <summary>
        /// Not saved; it is read only when the under-video band is recomputed, so changing it alone
        /// does not resize the embed.
        /// </summary>
        [JsonIgnoreAttribute]
        public double CaptionBarHeightProportion
        {
            get => _captionBarHeightProportion;
            set => SetProperty(ref _captionBarHeightProportion, value);
        }

        public bool EnableCaptions
        {
            get => _enableCaptions;
            set
            {
                // Both derived names are raised here, but the embed size is left as it is; the
                // CaptionsAllowed setter is the one that recomputes it.
                if (SetProperty(ref _enableCaptions, value))
                {
                    //Raise the property for ClosedCaptionsEnabled since its derived from EnableCaptions
                    RaisePropertyChanged(nameof(ClosedCaptionsEnabled));
                    //Raise the property for CaptionsAllowed since its derived from EnableCaptions
                    RaisePropertyChanged(nameof(CaptionsAllowed));
                }
            }
        }
        
        public SmartPlayerCaptionTypeItem SelectedCaptionStyle
        {
            get => _selectedCaptionStyle;
            set
            {
                // The old selection is kept so the style change can be classified after
                // SetProperty replaces the field.
                var previousStyle = _selectedCaptionStyle;
                if (SetProperty(ref _selectedCaptionStyle, value))
                {
                    //Raise the property for ClosedCaptionsEnabled since its derived from SelectedCaptionStyle
                    RaisePropertyChanged(nameof(ClosedCaptionsEnabled));

                    // Resizes only while captions are in effect and the change goes into or out of
                    // under-video captions; the argument is true on entering and false on leaving,
                    // which zeroes the band. Switching between closed and burned captions keeps
                    // the size.
                    if (CaptionsAllowed && (previousStyle.CaptionStyle == SmartPlayerCaptionType.UnderVideoCaptions || _selectedCaptionStyle.CaptionStyle == SmartPlayerCaptionType.UnderVideoCaptions))
                    {
                        UpdateEmbedSizeAfterUnderVideoCaptionsChanged(_selectedCaptionStyle.CaptionStyle == SmartPlayerCaptionType.UnderVideoCaptions);
                    }
                }
            }
        }
        
        /// <summary>
        /// True only when captions are in effect and the closed-caption style is chosen; the burned
        /// and under-video styles give false.
        /// </summary>
        [JsonIgnoreAttribute]
        public bool ClosedCaptionsEnabled => CaptionsAllowed && SelectedCaptionStyle.CaptionStyle == SmartPlayerCaptionType.ClosedCaptions;
        
        public bool CaptionsInitiallyVisible
        {
            get => _captionsInitiallyVisible;
            set => SetProperty(ref _captionsInitiallyVisible, value);
        }

        public bool EnableQuizzing
        {
            get => _enableQuizzing;
            set => SetProperty(ref _enableQuizzing, value);
        }
        #endregion
    }
}
