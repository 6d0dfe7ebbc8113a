/*
 * Describes a keyframe for audio-level animation. It hands the AudioLevel animation type and the
 * shared providers to DoubleKeyframeViewModel. It keeps only the section height provider for
 * itself.
 */
using InteropDependencies.Animations;
using WPFCommonFiles;
using WPFCommonViewModel.ViewModel;
using WPFTimeline.Interfaces;
using InteropDependencies;
using IProjectRatesProvider = WPFCommonFiles.ProjectEditRate.IProjectRatesProvider;
using WPFCommonFiles.Interfaces;

namespace WPFTimeline.ViewModel.KeyframeViewModel
{
    public class AudioLevelKeyframeViewModel : DoubleKeyframeViewModel
    {
        /// <summary>
        /// Assigned once in the constructor and exposed publicly. It is the only injected provider
        /// not passed to the base class.
        /// </summary>
        public ISectionHeightProvider SectionHeightProvider { get; private set; }

        public AudioLevelKeyframeViewModel(IKeyframeModifier keyframeModifier, IKeyframeHost keyframeHost,
            IPixelsPerFrameProvider pixelsPerFrameProvider, ISectionHeightProvider sectionHeightProvider,
            ITimelineCommandProvider timelineCommandProvider, IPropertiesPanelVisualState propertiesPanelVisualState
            , IProjectRatesProvider projectRatesProvider)
            : base(AnimationType.AudioLevel
                  , keyframeModifier, keyframeHost, pixelsPerFrameProvider, timelineCommandProvider, propertiesPanelVisualState
                  , projectRatesProvider)
        {
            SectionHeightProvider = sectionHeightProvider;
        }
    }
}
