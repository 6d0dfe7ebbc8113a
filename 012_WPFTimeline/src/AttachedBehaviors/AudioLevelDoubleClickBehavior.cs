/*
 * Lets a double-click on a thumb add an audio keyframe to the media item that contains it. The
 * mouse's X position, translated into the coordinates of the enclosing TimelineMedia, is passed to
 * that media view model's AddAudioKeyframeCommand. After a keyframe is added, a flag makes the
 * next drag start release the thumb's mouse capture and call SetIsSelected(true, false) on the
 * media.
 */
using Microsoft.Xaml.Behaviors;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using WPFCommonControls.ExtensionMethods;
using WPFTimeline.TimelineUI;
using WPFTimeline.ViewModel.ViewModelBase;

namespace WPFTimeline.AttachedBehaviors
{
    class AudioLevelDoubleClickBehavior : Behavior<Thumb>
    {
        private Thumb _attachedElement;
        /// <summary>
        /// Looked up again on every access by walking the visual ancestors. It is null when there
        /// is no TimelineMedia ancestor or its DataContext is not a MediaViewModelBase.
        /// </summary>
        private MediaViewModelBase MediaVMB
        {
            get
            {
                var mediaThumb = AssociatedObject.FindVisualAncestor<TimelineMedia>();
                if (mediaThumb != null)
                {
                    return mediaThumb.DataContext as MediaViewModelBase;
                }
                return null;
            }
        }

        private bool _releaseMouseCapture;

        protected override void OnAttached()
        {
            _attachedElement = AssociatedObject;

            _attachedElement.MouseDoubleClick += OnLineThumbDoubleClick;
            _attachedElement.DragStarted += OnDragStarted;
        }

        private void OnDragStarted(object sender, DragStartedEventArgs e)
        {
	        // The flag is set only after a double-click added a keyframe, and it is cleared here,
	        // so only the first drag start after that click is affected.
	        if(_releaseMouseCapture)
	        {
		        _attachedElement.ReleaseMouseCapture();
                MediaVMB?.SetIsSelected(true, false);
                _releaseMouseCapture = false;
	        }
        }

        private void OnLineThumbDoubleClick(object sender, MouseButtonEventArgs e)
        {
	        if (MediaVMB != null &&
	            MediaVMB.AddAudioKeyframeCommand.CanExecute(GetPlacementPointOffset()))
	        {
		        MediaVMB.AddAudioKeyframeCommand.Execute(GetPlacementPointOffset());
                _releaseMouseCapture = true;
            }
        }

        /// <summary>
        /// Returns only the X coordinate: the mouse position relative to the thumb, translated into
        /// the enclosing TimelineMedia's space.
        /// </summary>
        private double GetPlacementPointOffset()
        {
	        var mediaAncestor = _attachedElement.FindVisualAncestor<TimelineMedia>();
	        var mousePosition = _attachedElement.GetRelativeMousePosition();
			var translatedPosition = _attachedElement.TranslatePoint(mousePosition, mediaAncestor);
            return translatedPosition.X;
        }
    }
}
