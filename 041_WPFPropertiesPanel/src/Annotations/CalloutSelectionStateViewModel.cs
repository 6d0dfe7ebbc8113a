/*
 * Holds one flag per callout kind, saying whether the current selection contains that kind, and
 * each flag raises change notification through SetProperty. AnnotationViewModel.UpdateUI clears
 * them all with ResetState and then sets each one from the presence of that callout's arguments.
 * Eight flags are kept, and ResetState covers all of them.
 */
using WPFCommonViewModel.ViewModel;

namespace WPFPropertiesPanel.Annotations
{
    /// <summary>
    /// Flags are written only through their setters, so every change goes through SetProperty's
    /// notification path.
    /// </summary>
    public class CalloutSelectionStateViewModel : ViewModelBase, ICalloutSelectionStateViewModel
    {
        private bool _hasRemixTextCallout;
        public bool HasRemixTextCallout
        {
            get { return _hasRemixTextCallout; }
            set { SetProperty(ref _hasRemixTextCallout, value); }
        }

        private bool _hasRemixLineCallout;
        public bool HasRemixLineCallout
        {
            get { return _hasRemixLineCallout; }
            set { SetProperty(ref _hasRemixLineCallout, value); }
        }

        private bool _hasRemixShapeCallout;
        public bool HasRemixShapeCallout
        {
            get { return _hasRemixShapeCallout; }
            set { SetProperty(ref _hasRemixShapeCallout, value); }
        }

        private bool _hasKeystrokeCallout;
        public bool HasKeystrokeCallout
        {
            get { return _hasKeystrokeCallout; }
            set { SetProperty(ref _hasKeystrokeCallout, value); }
        }

        private bool _hasSketchMotionCallout;
        public bool HasSketchMotionCallout
        {
            get { return _hasSketchMotionCallout; }
            set { SetProperty(ref _hasSketchMotionCallout, value); }
        }

        private bool _hasHighlightCallout;
        public bool HasHighlightCallout
        {
            get { return _hasHighlightCallout; }
            set { SetProperty(ref _hasHighlightCallout, value); }
        }

        private bool _hasBlurCallout;
        public bool HasBlurCallout
        {
            get { return _hasBlurCallout; }
            set { SetProperty(ref _hasBlurCallout, value); }
        }

        private bool _hasSpotlightOrPixelateCallout;
        public bool HasSpotlightOrPixelateCallout
        {
            get { return _hasSpotlightOrPixelateCallout; }
            set { SetProperty(ref _hasSpotlightOrPixelateCallout, value); }
        }

        #region Public Methods
        /// <summary>
        /// Sets all eight flags to false, as if the selection held no callouts. It runs before a
        /// new selection's flags are set, so no flag from the previous selection can survive.
        /// Adding a new callout kind means adding its flag here too, or it would stay set across
        /// selections.
        /// </summary>
        public void ResetState()
        {
            HasRemixTextCallout = false;
            HasRemixLineCallout = false;
            HasRemixShapeCallout = false;
            HasKeystrokeCallout = false;
            HasSketchMotionCallout = false;
            HasHighlightCallout = false;
            HasBlurCallout = false;
            HasSpotlightOrPixelateCallout = false;
        }
        #endregion // Public Methods
    }
}
