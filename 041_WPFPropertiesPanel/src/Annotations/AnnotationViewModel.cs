/*
 * Gathers the properties panel's per-callout section view models and refreshes them from the
 * current annotation selection. UpdateUI first clears every section flag. Then, when an annotation
 * is selected and the panel returns arguments, it sets each flag from whether that callout's
 * arguments are present and hands those arguments to the matching section view model. The flags on
 * CalloutSelectionStateViewModel therefore say which sections apply to the selection, while each
 * section view model holds the values it shows.
 */
using InteropDependencies.Annotations;
using InteropDependencies.PropertiesPanel;
using WPFCommonFiles;
using WPFCommonFiles.Interfaces;
using WPFPropertiesPanel.ViewModel;

namespace WPFPropertiesPanel.Annotations
{
    public class AnnotationViewModel
    {
        /// <summary>
        /// Queried by UpdateUI for the arguments that describe the current selection.
        /// </summary>
        private readonly IPropertiesPanel _propertiesPanel;

        public ICalloutTextViewModel CalloutTextViewModel { get; private set; }
        public ICalloutSelectionStateViewModel CalloutSelectionStateViewModel { get; private set; }
        public IRemixCalloutViewModel RemixCalloutViewModel { get; private set; }
        public IRemixArrowAndLineViewModel RemixArrowAndLineViewModel { get; private set; }
        public IRemixShapeViewModel RemixShapeViewModel { get; private set; }
        public KeystrokeCalloutsViewModel KeystrokeCalloutsViewModel { get; private set; }
        public SketchMotionViewModel SketchMotionViewModel { get; private set; }
        public HighlightViewModel HighlightViewModel { get; private set; }
        public BlurViewModel BlurViewModel { get; private set; }
        public ISpotlightOrPixelateViewModel SpotlightOrPixelateViewModel { get; private set; }
        public ITimelineSelectionState TimelineSelectionState { get; private set; }

        /// <summary>
        /// Every dependency is required: a null argument throws ArgumentNullException naming it, so
        /// UpdateUI can call the properties without null checks.
        /// </summary>
        public AnnotationViewModel(
            ICalloutTextViewModel calloutTextViewModel,
            ICalloutSelectionStateViewModel calloutSelectionStateViewModel,
            IRemixCalloutViewModel remixCalloutViewModel,
            IRemixArrowAndLineViewModel remixArrowAndLineViewModel,
            IRemixShapeViewModel remixShapeViewModel,
            KeystrokeCalloutsViewModel keystrokeCalloutsViewModel,
            SketchMotionViewModel sketchMotionViewModel,
            HighlightViewModel highlightPanelViewModel,
            BlurViewModel blurViewModel,
            ISpotlightOrPixelateViewModel spotlightOrPixelateViewModel,
            ITimelineSelectionState timelineSelectionState,
            IPropertiesPanel propertiesPanel)
        {
            CalloutTextViewModel = calloutTextViewModel ?? throw new ArgumentNullException(nameof(calloutTextViewModel));
            CalloutSelectionStateViewModel = calloutSelectionStateViewModel ?? throw new ArgumentNullException(nameof(calloutSelectionStateViewModel));
            RemixCalloutViewModel = remixCalloutViewModel ?? throw new ArgumentNullException(nameof(remixCalloutViewModel));
            RemixArrowAndLineViewModel = remixArrowAndLineViewModel ?? throw new ArgumentNullException(nameof(remixArrowAndLineViewModel));
            RemixShapeViewModel = remixShapeViewModel ?? throw new ArgumentNullException(nameof(remixShapeViewModel));
            KeystrokeCalloutsViewModel = keystrokeCalloutsViewModel ?? throw new ArgumentNullException(nameof(keystrokeCalloutsViewModel));
            SketchMotionViewModel = sketchMotionViewModel ?? throw new ArgumentNullException(nameof(sketchMotionViewModel));
            HighlightViewModel = highlightPanelViewModel ?? throw new ArgumentNullException(nameof(highlightPanelViewModel));
            BlurViewModel = blurViewModel ?? throw new ArgumentNullException(nameof(blurViewModel));
            SpotlightOrPixelateViewModel = spotlightOrPixelateViewModel ?? throw new ArgumentNullException(nameof(spotlightOrPixelateViewModel));
            TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
        }

        /// <summary>
        /// Returns early, with all section flags left false, when no annotation is selected or no
        /// arguments are available.
        /// </summary>
        public void UpdateUI()
        {
            // Resetting first means an early return below leaves every flag off. It also means a
            // callout kind missing from the new selection cannot keep a flag left over from the
            // previous one.
            CalloutSelectionStateViewModel.ResetState();

            if (!TimelineSelectionState.AnnotationSelected)
                return;

            // A null result is treated like no selection: the flags stay cleared and no section is
            // updated.
            AnnotationEventArgs args = _propertiesPanel.GetAnnotationArgs();
            if (args is null)
                return;

            // Text properties are read only when text arguments exist. Auto-rotate and resize also
            // need remix callout arguments, so a selection with text but no remix callout skips
            // that step.
            if (args.TextUpdateArgs is not null)
            {
                CalloutTextViewModel.UpdateTextProperties(args.TextUpdateArgs);

                if (args.RemixCalloutArgs is not null)
                    CalloutTextViewModel.UpdateAutoRotateAndResizeProperties(args.RemixCalloutArgs);
            }

            // Each flag is set from the presence of its arguments before the matching update, so
            // the update runs only when the flag is true, and the ! operators rest on that check.
            // Example: blur arguments present and highlight arguments null sets HasBlurCallout
            // true and updates BlurViewModel. HasHighlightCallout stays false, and
            // HighlightViewModel is left untouched with its previous values.
            CalloutSelectionStateViewModel.HasRemixTextCallout = args.RemixCalloutArgs is not null;
            if (CalloutSelectionStateViewModel.HasRemixTextCallout)
                RemixCalloutViewModel.UpdateRemixCalloutSectionProperties(args.RemixCalloutArgs!);

            CalloutSelectionStateViewModel.HasRemixLineCallout = args.RemixLineArgs is not null;
            if (CalloutSelectionStateViewModel.HasRemixLineCallout)
                RemixArrowAndLineViewModel.UpdateRemixLineSectionProperties(args.RemixLineArgs!);

            CalloutSelectionStateViewModel.HasRemixShapeCallout = args.RemixShapeArgs is not null;
            if (CalloutSelectionStateViewModel.HasRemixShapeCallout)
                RemixShapeViewModel.UpdateRemixShapeSectionProperties(args.RemixShapeArgs!);

            CalloutSelectionStateViewModel.HasKeystrokeCallout = args.KeystrokeCalloutArgs is not null;
            if (CalloutSelectionStateViewModel.HasKeystrokeCallout)
                KeystrokeCalloutsViewModel.UpdateKeystrokeCalloutSectionProperties(args.KeystrokeCalloutArgs!);

            CalloutSelectionStateViewModel.HasSketchMotionCallout = args.SketchMotionCalloutArgs is not null;
            if (CalloutSelectionStateViewModel.HasSketchMotionCallout)
                SketchMotionViewModel.UpdateSketchMotionCalloutSectionProperties(args.SketchMotionCalloutArgs!);

            CalloutSelectionStateViewModel.HasHighlightCallout = args.HighlightCalloutArgs is not null;
            if (CalloutSelectionStateViewModel.HasHighlightCallout)
                HighlightViewModel.UpdateHighlightCalloutSectionProperties(args.HighlightCalloutArgs!);

            CalloutSelectionStateViewModel.HasBlurCallout = args.BlurCalloutArgs is not null;
            if (CalloutSelectionStateViewModel.HasBlurCallout)
                BlurViewModel.UpdateBlurCalloutSectionProperties(args.BlurCalloutArgs!);

            CalloutSelectionStateViewModel.HasSpotlightOrPixelateCallout = args.SpotlightOrPixelateCalloutArgs is not null;
            if (CalloutSelectionStateViewModel.HasSpotlightOrPixelateCallout)
                SpotlightOrPixelateViewModel.UpdateProperties(args.SpotlightOrPixelateCalloutArgs!);
        }
    }
}
