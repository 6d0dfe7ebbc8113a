/*
 * Turns a double-click on a timeline thumb into a request to move the playhead. The handler reads
 * the thumb's DataContext and sorts it by view-model type into a MovePlayheadContext. That context
 * carries a context type plus media, keyframe or time identifiers, and is passed to the
 * PlayheadViewModel of the view model on the nearest Timeline ancestor. The typed accessors all
 * re-cast the current DataContext on every read, so the result always matches the item the thumb
 * is bound to at click time. For plain media with captions, the click's horizontal position also
 * picks the caption under the mouse.
 */
using Prism.Commands;
using WPFCommonControls.ExtensionMethods;
using InteropDependencies;
using InteropDependencies.Timeline;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using WPFTimeline.TimelineUI;
using WPFTimeline.ViewModel.TimelineViewModel;
using WPFCommonFiles;
using WPFTimeline.ViewModel.ViewModelBase;
using WPFCommonFiles.DynamicCaption;
using WPFTimeline.ViewModel;
using WPFTimeline.ViewModel.CaptionViewModel;
using WPFTimeline.ViewModel.KeyframeViewModel;
using WPFTimeline.Markers;
using Microsoft.Xaml.Behaviors;
using WPFTimeline.Transitions;

namespace WPFTimeline.AttachedBehaviors
{
    class DoubleClickBehavior : Behavior<Thumb>
    {
        protected override void OnAttached()
        {
            AssociatedObject.MouseDoubleClick += OnMouseDoubleClick;
        }

        /// <summary>
        /// Walks up the visual tree on every access rather than caching. It yields null when the
        /// thumb isn't inside a Timeline or the Timeline's DataContext isn't a TimelineViewModel.
        /// </summary>
        private TimelineViewModel? TimelineVM
        {
            get
            {
                var timeline = AssociatedObject.FindVisualAncestor<Timeline>();
                if (timeline != null)
                {
                    return timeline.DataContext as TimelineViewModel;
                }
                else
                {
                    return null;
                }
            }
        }

        private FrameworkElement? _mediaVisual;
        /// <summary>
        /// Caches the first TimelineMedia ancestor found. Because ?? only stores a non-null result,
        /// a failed lookup is retried on the next access; only the dynamic caption word branch
        /// reads it.
        /// </summary>
        private FrameworkElement? MediaVisual
        {
            get { return _mediaVisual ?? (_mediaVisual = AssociatedObject.FindVisualAncestor<TimelineMedia>()); }
        }

        private ViewModel.MediaViewModel.MediaViewModel? MediaVM
        {
            get { return AssociatedObject.DataContext as ViewModel.MediaViewModel.MediaViewModel; }
        }

        private StitchedMediaViewModel? StitchedVM
        {
            get { return AssociatedObject.DataContext as StitchedMediaViewModel; }
        }

        private TransitionViewModel? TransitionVM
        {
            get { return AssociatedObject.DataContext as TransitionViewModel; }
        }

        private CaptionViewModel? CaptionVM
        {
            get { return AssociatedObject.DataContext as CaptionViewModel; }
        }

        private VisualAnimationViewModel? VisualKeyframeVM
        {
            get { return AssociatedObject.DataContext as VisualAnimationViewModel; }
        }
        private MarkerViewModel? MarkerVM
        {
            get { return AssociatedObject.DataContext as MarkerViewModel; }
        }
        private ICursorImageViewModel? CursorImageVM
        {
            get { return AssociatedObject.DataContext as ICursorImageViewModel; }
        }
        private GroupViewModel? GroupVM
        {
            get { return AssociatedObject.DataContext as GroupViewModel; }
        }
        private Quizzes.QuizViewModel? QuizVM
        {
            get { return AssociatedObject.DataContext as Quizzes.QuizViewModel; }
        }
        private ViewModel.EffectViewModel.EffectViewModel? EffectVM
        {
            get { return AssociatedObject.DataContext as ViewModel.EffectViewModel.EffectViewModel; }
        }
        private DynamicCaptionWordViewModel? WordVM
        {
            get { return AssociatedObject.DataContext as DynamicCaptionWordViewModel; }
        }

        /// <summary>
        /// The X position is measured relative to the thumb itself. The context is always built,
        /// but it only reaches the playhead when a timeline view model is found; otherwise the
        /// double-click has no effect.
        /// </summary>
        private void OnMouseDoubleClick(object sender, MouseEventArgs e)
        {
            var movePlayheadContext = GetMovePlayheadContext(e.GetPosition(AssociatedObject).X);
            if (this.TimelineVM != null)
            {
                this.TimelineVM.PlayheadViewModel.HandleMovePlayheadContext(movePlayheadContext);
            }
        }

        /// <summary>
        /// The checks form an ordered else-if chain, so the first matching type wins. A DataContext
        /// matching several accessors is classified by the earliest check, and MediaViewModel
        /// applies only when none of the more specific types match. Transition, group, stitched and
        /// cursor-image cases set KeyframeId to 0 and use the owning id as MediaId. mousePos is
        /// read only in the caption branch.
        /// </summary>
        private MovePlayheadContext GetMovePlayheadContext(double mousePos)
        {
            var context = new MovePlayheadContext();

            if (TransitionVM != null)
            {
                context.ContextType = MovePlayheadContextType.Transition;
                context.KeyframeId = 0;
                context.MediaId = TransitionVM.TransitionId;
            }
            else if (EffectVM != null)
            {
                context.ContextType = MovePlayheadContextType.Effect;
                context.KeyframeId = EffectVM.EffectId;
                context.MediaId = EffectVM.ParentMediaId;
            }
            else if (CaptionVM != null)
            {
                context.ContextType = MovePlayheadContextType.Caption;
                context.KeyframeId = CaptionVM.CaptionId;
                context.MediaId = CaptionVM.ParentCaptionMedia.MediaId;
            }
            else if (VisualKeyframeVM != null)
            {
                context.ContextType = MovePlayheadContextType.VisualAnimation;
                context.KeyframeId = VisualKeyframeVM.Id;
                context.MediaId = VisualKeyframeVM.ParentMediaId;
            }
            else if (MarkerVM != null)
            {
                context.ContextType = MovePlayheadContextType.Marker;
                context.KeyframeId = MarkerVM.ParameterId;
                context.MediaId = MarkerVM.MediaId;
            }
            else if (QuizVM != null)
            {
                context.ContextType = MovePlayheadContextType.Quiz;
                context.KeyframeId = QuizVM.ParameterId;
                context.MediaId = QuizVM.MediaId;
            }
            else if (WordVM != null)
            {
                // Word keyframes are identified by parametric time rather than a keyframe id. The
                // media id comes from the enclosing TimelineMedia, not from the word itself.
                context.ContextType = MovePlayheadContextType.DynamicCaption;
                context.ParametricTime = WordVM.KeyframeParametricTime;

                var word = MediaVisual?.DataContext as MediaViewModelBase;
                // If the enclosing media has no MediaViewModelBase context, the context is
                // returned with its type and time set but MediaId left at whatever
                // MovePlayheadContext starts with.
                if (word == null)
                    return context;

                context.MediaId = word.MediaId;
            }
            else if (GroupVM != null)
            {
                context.ContextType = MovePlayheadContextType.Media;
                context.KeyframeId = 0;
                context.MediaId = GroupVM.MediaId;
            }
            else if (StitchedVM != null)
            {
                context.ContextType = MovePlayheadContextType.Media;
                context.KeyframeId = 0;
                context.MediaId = StitchedVM.MediaId;
            }
            else if (CursorImageVM != null)
            {
                context.ContextType = MovePlayheadContextType.CursorImage;
                context.KeyframeId = 0;
                context.MediaId = CursorImageVM.MediaId;
                // Cursor images fill ParameterTime, a different field from the ParametricTime used
                // by dynamic caption words.
                context.ParameterTime = CursorImageVM.KeyframeParameterTime;
            }
            else if (MediaVM != null)
            {
                context.KeyframeId = 0;
                context.MediaId = MediaVM.MediaId;

                // Audio is tested before HasCaptions, so audio media with captions is still
                // reported as Audio. Captions are tested before the still-image check.
                if (MediaVM.MediaType == InteropDependencies.Media.MediaTypes.Audio)
                {
                    context.ContextType = MovePlayheadContextType.Audio;
                }
                else if (MediaVM.HasCaptions)
                {
                    // The mouse offset is converted from pixels to time units and added to the
                    // media's global start. With GlobalStartTime 1000 and an offset converting to
                    // 250, the caption at 1250 is looked up. When none is found, KeyframeId stays
                    // 0 but the type is still Caption.
                    var caption = MediaVM.CaptionProvider.CaptionAtTime(MediaVM, MediaVM.MediaTimeDetails.GlobalStartTime + MediaVM.PixelsPerFrameProvider.PixelsToTimeUnits(mousePos));
                    if (caption != null)
                        context.KeyframeId = caption.CaptionId;

                    context.ContextType = MovePlayheadContextType.Caption;
                }
                else if (MediaVM.MediaType == InteropDependencies.Media.MediaTypes.Still)
                {
                    if (MediaVM.IsExtendFrame)
                        context.ContextType = MovePlayheadContextType.ExtendFrame;
                    else
                        context.ContextType = MovePlayheadContextType.StillImage;
                }
                else
                {
                    context.ContextType = MovePlayheadContextType.Media;
                }
            }
            else
            {
                // Reached when the DataContext matches none of the types above, for example when
                // it is null.
                context.ContextType = MovePlayheadContextType.Nothing;
                context.KeyframeId = 0;
                context.MediaId = 0;
            }

            return context;
        }
    }
}
