/*
 * Routes drag-and-drop of transitions, effects and animations onto timeline elements to the
 * matching view-model services. The dragged string payload is classified by the format token it
 * contains. Each WPF drag event (enter, over, leave, drop) is sent to the transition, effect or
 * animation handler for that kind, and the text after the '*' separator names the item. Enter
 * handlers start a session on the media's effect manager, media dragger or keyframe modifier. Over
 * handlers update it with the mouse position converted to frames, and leave or drop handlers end
 * or commit it. Collapsed groups under an effect or Smart Focus drag are handed to a group-open
 * helper, which leave and drop reset.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Interactivity;

using WPFCommonControls.ExtensionMethods;
using WPFCommonFiles;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Data_Types;
using WPFCommonFiles.Helpers;
using WPFTimeline.TimelineUI;

using WPFTimeline.ViewModel;
using WPFTimeline.ViewModel.ViewModelBase;
using WPFTimeline.ViewModel.TimelineViewModel;
using WPFTimeline.ViewModel.SnaplineViewModel;
using WPFTimeline.ViewModel.TransitionViewModel;
using WPFTimeline.ViewModel.KeyframeViewModel;
using CannedAnimationType = InteropDependencies.Animations.CannedAnimationType;
using MediaTypes = InteropDependencies.Media.MediaTypes;
using SnapDragContextType = InteropDependencies.Timeline.SnapDragContextType;
using TransitionPosition = InteropDependencies.Transitions.TransitionPosition;

namespace WPFTimeline.AttachedBehaviors
{
    public class MediaDropBehavior : Behavior<FrameworkElement>
    {
        protected FrameworkElement _attachedElement;
        /// <summary>
        /// Tracks collapsed-group drop zones and timers while an effect or Smart Focus drag hovers
        /// a group. Effect and animation leave and drop reset it.
        /// </summary>
        private GroupOpenHelper _groupOpenHelper;

        //cached viewmodels
        private TimelineViewModel _TimelineVM;
        /// <summary>
        /// Cached once resolved. The element's own DataContext is tried first, and the Timeline
        /// ancestor's DataContext second.
        /// </summary>
        public TimelineViewModel TimelineVM
        {
            get
            {
                if (_TimelineVM == null)
                {
                    _TimelineVM = this._attachedElement.DataContext as TimelineViewModel;

                    if (_TimelineVM == null)
                    {
                        // attached to object inside the Timeline control (e.g. the actual list), so walk the visual tree to get to it.
                        var timeline = _attachedElement.FindVisualAncestor<Timeline>();
                        _TimelineVM = timeline.DataContext as TimelineViewModel;
                    }
                }

                return _TimelineVM;
            }
        }

        private SnaplineManager _snaplineManager;
        /// <summary>
        /// Searched again on each access until found. Unlike TimelineVM, it always goes through the
        /// Timeline ancestor, never the element's own DataContext.
        /// </summary>
        private SnaplineManager SnaplineManager
        {
            get
            {
                if (this._snaplineManager == null)
                {
                    var timelineVM = this._attachedElement.FindVisualAncestor<Timeline>()?.DataContext as TimelineViewModel;
                    this._snaplineManager = timelineVM?.SnaplineManager;
                }
                return this._snaplineManager;
            }
        }

        /// <summary>
        /// Recomputed from the DataContext on every access. It is null when the element shows a
        /// transition, a group or anything other than media.
        /// </summary>
        protected MediaViewModelBase MediaVMBase => this._attachedElement?.DataContext as MediaViewModelBase;

        protected TransitionViewModel TransitionVM => this._attachedElement?.DataContext as TransitionViewModel;

        private MediaViewModelBase _MediaVMBaseWithTransition;
        /// <summary>
        /// This is the clip a transition drag works against. It is the element's own media, or,
        /// when the element shows a transition, the clip attached to that transition. Once it is
        /// non-null it is cached until the next transition drag enters the element.
        /// </summary>
        protected MediaViewModelBase MediaVMBaseWithTransition
        {
            get
            {
                if (this._MediaVMBaseWithTransition == null)
                {
                    this._MediaVMBaseWithTransition = this.MediaVMBase;

                    if (this._MediaVMBaseWithTransition == null && this.TransitionVM != null)
                    {
                        // The left-connected media id is used when it is set; otherwise the
                        // right-connected one is used.
                        ObjectId mediaId = (this.TransitionVM.LeftConnectedMediaId != ObjectId.NullObjectId) ? this.TransitionVM.LeftConnectedMediaId : this.TransitionVM.RightConnectedMediaId;
                        this._MediaVMBaseWithTransition = TimelineVM.MediaProvider.MediaFromId(mediaId);
                    }
                }
                return this._MediaVMBaseWithTransition;
            }
        }

        protected GroupViewModel GroupVM => this._attachedElement?.DataContext as GroupViewModel;

        /// <summary>
        /// Set on effect drag enter only when the element is media that accepts the effect and is
        /// not a group. Effect hovering is allowed only while it is true, and leave and drop clear
        /// it.
        /// </summary>
        private bool ValidEffectOnDragEnter;

        /// <summary>
        /// check if data coming into the control is the format for a transition
        /// </summary>
        /// <param name="dataSourceStr"></param>
        /// <returns></returns>
        static bool SourceIsTransition(string dataSourceStr)
        {
            // check for the starting token
            return dataSourceStr.Contains("CAMTASIA_18_TRANSITION_FORMAT*");
        }

        /// <summary>
        /// Each token check matches anywhere in the string. The dispatchers always test transition
        /// first, then effect, then animation, so a string holding several tokens takes the first
        /// match.
        /// </summary>
        static bool SourceIsEffect(string dataSourceStr)
        {
            return dataSourceStr.Contains("CAMTASIA_18_EFFECT_FORMAT*");
        }

        static bool SourceIsAnimation(string dataSourceStr)
        {
            return dataSourceStr.Contains("CAMTASIA_18_ANIMATION_FORMAT*");
        }

        /// <summary>
        /// Hooks all four drag events on the element and creates the group helper used for
        /// collapsed groups.
        /// </summary>
        protected override void OnAttached()
        {
            this._attachedElement = this.AssociatedObject;
            this._attachedElement.DragLeave += DragLeave;
            this._attachedElement.DragEnter += this.DragEnter;
            this._attachedElement.Drop += new DragEventHandler(Drop);
            this._attachedElement.DragOver += new DragEventHandler(DragOver);
            this._groupOpenHelper = new GroupOpenHelper();
        }

        protected virtual void DragEnter(object sender, DragEventArgs e)
        {
            // A drag without string data is ignored and left unhandled.
            if (e.Data == null || !e.Data.GetDataPresent(DataFormats.StringFormat))
            {
                return;
            }

            // The per-kind handlers read the same string again and split it at '*' to get the item
            // name.
            string dataSourceStr = e.Data.GetData(DataFormats.StringFormat) as string;
            if (SourceIsTransition(dataSourceStr))
            {
                this.Transition_DragEnter(sender, e);
            }
            else if (SourceIsEffect(dataSourceStr))
            {
                this.Effect_DragEnter(sender, e);
            }
            else if (SourceIsAnimation(dataSourceStr))
            {
                this.Animation_DragEnter(sender, e);
            }

            // Enter also runs the DragOver path at once, so the allowed effect and the hover
            // position are set before the first real DragOver event.
            this.DragOver(sender, e);
        }

        /// <summary>
        /// Returns false for non-string data and for strings that match no known kind. Transitions
        /// and animations reject audio clips, and effects depend on the flag set at enter.
        /// </summary>
        protected virtual bool CanHandleEventArgs(DragEventArgs e)
        {
            if (e.Data == null || !e.Data.GetDataPresent(DataFormats.StringFormat))
            {
                return false;
            }

            var canHandle = false;
            string dataSourceStr = e.Data.GetData(DataFormats.StringFormat) as string;

            if (SourceIsTransition(dataSourceStr))
            {
                canHandle = Transition_CanHandleEventArgs(e);
            }
            else if (SourceIsEffect(dataSourceStr))
            {
                canHandle = Effect_CanHandleEventArgs(e);
            }
            else if (SourceIsAnimation(dataSourceStr))
            {
                canHandle = this.Animation_CanHandleEventArgs(e);
            }

            return canHandle;
        }

        protected virtual void DragOver(object sender, DragEventArgs e)
        {
            if (!this.CanHandleEventArgs(e))
            {
                // A rejected drag shows no-drop and stays unhandled, so the event keeps routing to
                // outer elements.
                e.Effects = DragDropEffects.None;
                return;
            }


            string dataSourceStr = e.Data.GetData(DataFormats.StringFormat) as string;

            if (SourceIsTransition(dataSourceStr))
            {
                this.Transition_DragOver(sender, e);
            }
            else if (SourceIsEffect(dataSourceStr))
            {
                this.Effect_DragOver(sender, e);
            }
            else if (SourceIsAnimation(dataSourceStr))
            {
                this.Animation_DragOver(sender, e);
            }

            // Every accepted kind marks the event handled here, after its own handler has run.
            e.Handled = true;
        }

        protected virtual void DragLeave(object sender, DragEventArgs e)
        {
            // Leave checks for a null string instead of checking the format first. A null result
            // ends the handler.
            var src = e.Data.GetData(DataFormats.StringFormat) as string;
            if (src == null)
            {
                return;
            }

            if (SourceIsTransition(src))
            {
                Transition_DragLeave(sender, e);
            }
            else if (SourceIsEffect(src))
            {
                Effect_DragLeave(sender, e);
            }
            else if (SourceIsAnimation(src))
            {
                Animation_DragLeave(sender, e);
            }
        }

        protected virtual void Drop(object sender, DragEventArgs e)
        {
            // Drop does not call CanHandleEventArgs. The transition and animation drop handlers
            // re-check it themselves; the effect drop handler does not.
            string src = e.Data.GetData(DataFormats.StringFormat) as string;
            if (src == null)
            {
                return;
            }

            if (SourceIsTransition(src))
            {
                this.Transition_Drop(sender, e);
            }
            else if (SourceIsEffect(src))
            {
                this.Effect_Drop(sender, e);
            }
            else if (SourceIsAnimation(src))
            {
                this.Animation_Drop(sender, e);
            }
        }

        #region Effect Drag Drop Handlers
        protected virtual bool Effect_CanHandleEventArgs(DragEventArgs e)
        {
            if (e.Data == null || !e.Data.GetDataPresent(DataFormats.StringFormat))
            {
                return false;
            }
            // Effects are accepted only if enter found a valid target. The flag is not recomputed
            // while hovering.
            return this.ValidEffectOnDragEnter;
        }

        long GlobalTimeForMousePosition()
        {
            var mousePos = this._attachedElement.GetRelativeMousePosition();
            // Mouse X in pixels divided by pixels per frame gives frames from the clip start, and
            // Convert.ToInt64 rounds half to even. Example: start 100, x = 45 px at 2 px/frame is
            // 22.5, which becomes 22, giving 122.
            return this.MediaVMBase.GlobalStartTime + System.Convert.ToInt64(mousePos.X / (this.MediaVMBase.PixelsPerFrameProvider.PixelsPerFrame));
        }

        protected virtual void Effect_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data == null || !e.Data.GetDataPresent(DataFormats.StringFormat))
            {
                return;
            }

            // A group is never a valid target for a media effect session, even if its DataContext
            // also resolves as media.
            this.ValidEffectOnDragEnter = this.MediaVMBase != null && this.MediaVMBase.IsValidEffectDrag && this.GroupVM == null;

            // An effect hovering a group that accepts it only updates the group's drop zones and
            // open timers. No effect session starts.
            if (this.GroupVM != null && this.GroupVM.IsValidEffectDrag)
            {
                this._groupOpenHelper.UpdateCollapsedGroupDropZones(this.GroupVM);
                this._groupOpenHelper.UpdateCollapsedGroupTimers(this.GroupVM);
            }
            else
            {
                if (!ValidEffectOnDragEnter)
                {
                    e.Effects = DragDropEffects.None;
                    e.Handled = true;
                    return;
                }

                // A session starts only when the payload splits into exactly two parts: the token
                // and the effect name.
                string[] splitSource = (e.Data.GetData(DataFormats.StringFormat) as string).Split('*');
                if (splitSource.Length == 2)
                {
                    var theEffectType = EffectHelper.EffectTypeFromString(splitSource[1]);
                    EffectCategory effectCategory = EffectHelper.EffectCategoryFromType(theEffectType);
                    // A visual effect starts at the mouse time and follows the mouse later. An
                    // audio keyframe effect starts without a time.
                    if (effectCategory != EffectCategory.Audio)
                    {
                        this.MediaVMBase.EffectManager.DragDropEffect_EnterMedia(this.MediaVMBase.MediaId, theEffectType, GlobalTimeForMousePosition());
                    }
                    else if (effectCategory == EffectCategory.Audio)
                    {
                        this.MediaVMBase.EffectManager.DragDropAudioKeyframeEffect_EnterMedia(this.MediaVMBase.MediaId, theEffectType);
                    }
                }
            }
        }

        protected virtual void Effect_DragOver(object sender, DragEventArgs e)
        {
            string[] splitSource = (e.Data.GetData(DataFormats.StringFormat) as string).Split('*');
            if (splitSource.Length == 2)
            {
                // Only non-audio effects update a position while hovering; audio effects have no
                // hover time.
                if (EffectHelper.EffectCategoryFromType(EffectHelper.EffectTypeFromString(splitSource[1])) !=
                        EffectCategory.Audio)
                {
                    this.MediaVMBase.EffectManager.DragDropEffect_OverMedia(this.MediaVMBase.MediaId, GlobalTimeForMousePosition());
                }
            }
            e.Handled = true;
        }

        protected virtual void Effect_DragLeave(object sender, DragEventArgs e)
        {
            // The group helper is reset first, before the validity check, so a hover over a group
            // is cleared even when no media session was started.
            this._groupOpenHelper.Reset();

            if (!this.ValidEffectOnDragEnter)
            {
                return;
            }

            string[] splitSource = (e.Data.GetData(DataFormats.StringFormat) as string).Split('*');
            if (splitSource.Length == 2)
            {
                EffectCategory effectCategory = EffectHelper.EffectCategoryFromType(EffectHelper.EffectTypeFromString(splitSource[1]));
                if (effectCategory != EffectCategory.Audio)
                {
                    this.MediaVMBase.EffectManager.DragDropEffect_LeaveMedia();
                }
                else if (effectCategory == EffectCategory.Audio)
                {
                    this.MediaVMBase.EffectManager.DragDropAudioKeyframeEffect_LeaveMedia();
                }
            }

            // Cleared after the session ends, so a later re-entry has to validate again.
            this.ValidEffectOnDragEnter = false;
        }

        protected virtual void Effect_Drop(object sender, DragEventArgs e)
        {
            this._groupOpenHelper.Reset();

            if (this.GroupVM != null)
            {
                //do not support dropping effects on groups
                return;
            }

            // Stays Invalid when the payload does not split into two parts. In that case no drop
            // call and no audio step run, but the clip is still selected.
            var effectCategory = EffectCategory.Invalid;
            string[] splitSource = (e.Data.GetData(DataFormats.StringFormat) as string).Split('*');
            if (splitSource.Length == 2)
            {
                effectCategory = EffectHelper.EffectCategoryFromType(EffectHelper.EffectTypeFromString(splitSource[1]));

                if (effectCategory != EffectCategory.Audio)
                {
                    this.MediaVMBase.EffectManager.DragDropEffect_Drop();
                }
            }

            // Selects the target clip if it is not already selected. The second argument is passed
            // as false.
            if (!this.MediaVMBase.IsSelected)
            {
                this.MediaVMBase.SetIsSelected(true, false);
            }

            this.ValidEffectOnDragEnter = false;

            if (effectCategory == EffectCategory.Audio)
            {
                // For audio effects, the only step at drop time is clearing EffectBeingAdded;
                // there is no effect-manager drop call.
                this.MediaVMBase.EffectBeingAdded = false;
            }

            e.Handled = true;
        }
        #endregion


        #region Transition Drag Drop Handlers
        protected virtual bool Transition_CanHandleEventArgs(DragEventArgs e)
        {
            if (e.Data == null || !e.Data.GetDataPresent(DataFormats.StringFormat))
            {
                return false;
            }

            // Audio clips never accept transitions. Elements that are not media, such as
            // transitions or groups, pass this check.
            if (this.MediaVMBase != null && this.MediaVMBase.MediaType == MediaTypes.Audio)
            {
                return false;
            }
            return true;
        }

        protected void Transition_DragEnter(object sender, DragEventArgs e)
        {
            // Clears the cached target clip, so each new transition drag works out again which
            // clip it applies to.
            this._MediaVMBaseWithTransition = null;
            if (!this.CanHandleEventArgs(e))
            {
                return;
            }

            string[] splitSource = (e.Data.GetData(DataFormats.StringFormat) as string).Split('*');
            if (splitSource.Length == 2)
            {
                if (this.MediaVMBase != null)
                {
                    // The display name from the payload is turned into the internal transition
                    // name before the dragger starts. Only media elements start a session here;
                    // transition elements use their connected clip in the later steps.
                    this.MediaVMBase.MediaDragger.StartTransitionDragToTimeline(WPFCommonFiles.Helpers.TransitionTypeHelper.InternalNameFromDisplayName(splitSource[1]));
                }
            }
        }

        protected void Transition_DragOver(object sender, DragEventArgs e)
        {
            // Expanded groups refuse transitions. Collapsed groups and other elements go on to the
            // position check.
            if (this.GroupVM != null && this.GroupVM.IsGroupExpanded)
            {
                e.Effects = DragDropEffects.None;
            }
            else
            {
                if (this.MediaVMBaseWithTransition != null)
                {
                    TransitionPosition transitionPosition = InsertPosForTransition();
                    // A false result from the dragger turns the drag into no-drop, and the event
                    // is marked handled.
                    if (!this.MediaVMBaseWithTransition.MediaDragger.UpdateTransitionDragToTimeline(this.MediaVMBaseWithTransition, transitionPosition))
                    {
                        e.Effects = DragDropEffects.None;
                        e.Handled = true;
                        return;
                    }
                }
            }
        }

        protected void Transition_DragLeave(object sender, DragEventArgs e)
        {
            if (!this.CanHandleEventArgs(e))
            {
                return;
            }

            // Ends the session against the cached target clip. Nothing happens if no clip was
            // resolved.
            if (this.MediaVMBaseWithTransition != null)
            {
                //End Drag
                this.MediaVMBaseWithTransition.MediaDragger.EndTransitionDragToTimeline();
            }
        }

        protected void Transition_Drop(object sender, DragEventArgs e)
        {
            if (!this.CanHandleEventArgs(e))
            {
                return;
            }


            string[] splitSource = (e.Data.GetData(DataFormats.StringFormat) as string).Split('*');
            if (splitSource.Length == 2)
            {

                // The hover session ends first; then the type is recorded as last applied, and
                // only after that is the transition added.
                if (this.MediaVMBaseWithTransition != null)
                {
                    //End Drag
                    this.MediaVMBaseWithTransition.MediaDragger.EndTransitionDragToTimeline();

                    //Push Last Applied Transition
                    string transType = WPFCommonFiles.Helpers.TransitionTypeHelper.InternalNameFromDisplayName(splitSource[1]);
                    this.TimelineVM.TransitionManager.SetLastAppliedTransition(transType);

                    //Create Transition
                    ObjectId mediaId = this.MediaVMBaseWithTransition.MediaId;
                    var parentTrack = this.MediaVMBaseWithTransition.TrackProvider.SafeGetTrack(this.MediaVMBaseWithTransition.ParentMixerId, this.MediaVMBaseWithTransition.TrackId);
                    TransitionPosition transitionPosition = InsertPosForTransition();
                    // If the target clip is selected, the transition goes to the whole selection
                    // at the chosen position; otherwise only this clip gets it.
                    if (this.MediaVMBaseWithTransition.IsSelected)
                    {
                        parentTrack.AddTransitionToSelectedMedia(transType, transitionPosition);
                    }
                    else
                    {
                        parentTrack.AddTransitionToMedia(mediaId, transType, transitionPosition);
                    }
                }
            }
        }

        private TransitionPosition InsertPosForTransition()
        {
            if (this.TransitionVM != null)
            {
                // The user is dragging over a transition, so we need to replace the left or right version based on which half the drop is occuring on
                if (this.TransitionVM.LeftConnectedMediaId != ObjectId.NullObjectId)
                {
                    // Over an existing transition, the side comes only from which connection it
                    // has, not from the mouse.
                    return TransitionPosition.Right;
                }
                else if (this.TransitionVM.RightConnectedMediaId != ObjectId.NullObjectId)
                {
                    return TransitionPosition.Left;
                }
            }

            //We need to insert a new transition based on what half of a clip the drop is occuring on
            Point mousePos = this._attachedElement.GetRelativeMousePosition();
            double adjacentXSpace = mousePos.X;
            double adjacentWidthSpace = _attachedElement.ActualWidth - mousePos.X;
            // Ratio is the mouse X as a fraction of the element width. Example with width 200: x =
            // 30 gives 0.15, so Left; x = 180 gives 0.9, so Right; x = 100 gives 0.5, so Center. x
            // at or below 0 gives Center.
            double ratio = adjacentXSpace / (adjacentWidthSpace + adjacentXSpace);
            if (ratio > 0 && ratio <= 0.2)
            {
                return TransitionPosition.Left;
            }
            else if (ratio > 0.8 && ratio <= 1)
            {
                return TransitionPosition.Right;
            }
            else
            {
                return TransitionPosition.Center;
            }
        }

        #endregion

        #region Animation Drag Drop Handlers
        protected virtual bool Animation_CanHandleEventArgs(DragEventArgs e)
        {
            if (e.Data == null || !e.Data.GetDataPresent(DataFormats.StringFormat))
            {
                return false;
            }
            if (this.MediaVMBase != null && this.MediaVMBase.MediaType == MediaTypes.Audio)
            {
                return false;
            }
            return true;
        }

        protected virtual void Animation_DragEnter(object sender, DragEventArgs e)
        {
            if (!this.CanHandleEventArgs(e) || this.MediaVMBase == null || this.SnaplineManager == null)
            {
                return;
            }

            string[] splitSource = (e.Data.GetData(DataFormats.StringFormat) as string).Split('*');
            // The animation type comes from the text after '*'.
            CannedAnimationType animType = CannedAnimationTypeHelper.AnimationTypeFromString(splitSource[1]);

            if (this.GroupVM != null && this.GroupVM.IsValidAnimationDrag
                && animType == CannedAnimationType.SmartFocus)
            {
                // Smart Focus is the only one that can be applied to a group (if animatable)
                this._groupOpenHelper.UpdateCollapsedGroupDropZones(this.GroupVM);
                this._groupOpenHelper.UpdateCollapsedGroupTimers(this.GroupVM);
                return;
            }

            var mousePos = this._attachedElement.GetRelativeMousePosition();
            // The same pixel-to-frame conversion as GlobalTimeForMousePosition, giving the global
            // time where the preview starts.
            var relativeTime = this.MediaVMBase.GlobalStartTime + System.Convert.ToInt64(mousePos.X / (this.MediaVMBase.PixelsPerFrameProvider.PixelsPerFrame));

            // Smart Focus and smart tracking types add no preview animation. They are applied only
            // at drop, through the media dragger.
            if (animType == CannedAnimationType.SmartFocus || animType.IsSmartTrackingType())
            {
                // do not start the animation on the focus anim
                /* no op */
            }
            else
            {
                this.MediaVMBase.KeyframeModifier.AddAnimationDragDropToMedia(this.MediaVMBase.MediaId, animType, relativeTime);
                // The snap context for animation dragging is prepared right after the preview
                // animation is added.
                this.SnaplineManager.PrepareDragContext(new SnapDragContext() { DragContextType = SnapDragContextType.DraggingAnimations });
            }
        }

        protected virtual void Animation_DragOver(object sender, DragEventArgs e)
        {
            if (!this.CanHandleEventArgs(e) || this.MediaVMBase == null || this.SnaplineManager == null)
            {
                return;
            }

            string[] splitSource = (e.Data.GetData(DataFormats.StringFormat) as string).Split('*');
            CannedAnimationType animType = CannedAnimationTypeHelper.AnimationTypeFromString(splitSource[1]);

            // Smart Focus over a group that accepts it shows no-drop while hovering. Only the
            // group helper, started on enter, deals with it.
            if (this.GroupVM != null && this.GroupVM.IsValidAnimationDrag && animType == CannedAnimationType.SmartFocus)
            {
                e.Effects = DragDropEffects.None;
                return;
            }

            var mousePos = this._attachedElement.GetRelativeMousePosition();
            // Unlike at enter, this time is relative to the clip start. The clip's global start is
            // added just before the drag call.
            long relativeTime = System.Convert.ToInt64(mousePos.X / (this.MediaVMBase.PixelsPerFrameProvider.PixelsPerFrame));

            if (animType == CannedAnimationType.SmartFocus || animType.IsSmartTrackingType())
            {
                // do not handle dropping animation on the focus anim 
                // no op
            }
            else
            {
                bool finishSnappedDraggingNeeded = false;
                var primaryAnimationId = this.MediaVMBase.KeyframeModifier.GetPrimaryAnimationId();
                var currentZoomVM = this.MediaVMBase.ZoomWithId(primaryAnimationId);
                // Snapping applies only while the primary animation's zoom view model is visible.
                // The snap offset is added to that keyframe's unadjusted time, replacing the mouse
                // time, and a zero offset means it is already snapped, so no drag call is made.
                if (currentZoomVM != null && currentZoomVM.IsInVisibleRange)
                {
                    var context = SnaplineManager.GetDragSnapPointsOnDraggingAnimations();
                    if (context.HasValue)
                    {
                        if (context.Value.Offset == 0)
                        {
                            return;
                        }
                        relativeTime = (long)currentZoomVM.KeyframeTimeNoAdjust + context.Value.Offset;
                    }
                }
                else
                {
                    // With no visible zoom, the snaplines are cleared. If no zoom exists at all,
                    // snapped dragging is finished now and prepared again after the drag call, but
                    // only if that call produced a zoom.
                    this.SnaplineManager.ClearSnaplines();
                    if (currentZoomVM == null)
                    {
                        this.SnaplineManager.FinishSnappedDragging();
                        finishSnappedDraggingNeeded = true;
                    }
                }

                // Example: clip start 300 and relative time 40 give global time 340.
                long globalTime = this.MediaVMBase.GlobalStartTime + relativeTime;
                this.MediaVMBase.KeyframeModifier.AnimationDrag(this.MediaVMBase.MediaId, globalTime);
                if (finishSnappedDraggingNeeded)
                {
                    primaryAnimationId = this.MediaVMBase.KeyframeModifier.GetPrimaryAnimationId();
                    currentZoomVM = this.MediaVMBase.ZoomWithId(primaryAnimationId);
                    if (currentZoomVM != null)
                    {
                        var context = new SnapDragContext() { DragContextType = SnapDragContextType.DraggingAnimations };
                        this.SnaplineManager.PrepareDragContext(context);
                    }
                }
            }
        }

        protected virtual void Animation_DragLeave(object sender, DragEventArgs e)
        {
            this._groupOpenHelper.Reset();

            if (!this.CanHandleEventArgs(e) || this.MediaVMBase == null)
            {
                return;
            }

            string[] splitSource = (e.Data.GetData(DataFormats.StringFormat) as string).Split('*');
            CannedAnimationType animType = CannedAnimationTypeHelper.AnimationTypeFromString(splitSource[1]);
            // Only ordinary animations added a preview at enter, so only they remove previews and
            // end snapped dragging here.
            if (animType != CannedAnimationType.SmartFocus && !animType.IsSmartTrackingType())
            {
                this.MediaVMBase.KeyframeModifier.RemoveAllAnimationDragDrops();
                this.SnaplineManager?.FinishSnappedDragging();
            }
        }

        protected virtual void Animation_Drop(object sender, DragEventArgs e)
        {
            this._groupOpenHelper.Reset();

            if (!this.CanHandleEventArgs(e) || this.MediaVMBase == null)
            {
                return;
            }

            string[] splitSource = (e.Data.GetData(DataFormats.StringFormat) as string).Split('*');
            CannedAnimationType animType = CannedAnimationTypeHelper.AnimationTypeFromString(splitSource[1]);
            if (this.GroupVM != null && animType == CannedAnimationType.SmartFocus)
            {
                return;
            }

            // Smart Focus and smart tracking 0 to 3 are applied through the media dragger, each
            // tracking type with its own index. Any other type commits the preview animation and
            // ends snapped dragging.
            if (animType == CannedAnimationType.SmartFocus)
            {
                this.MediaVMBase.MediaDragger.ApplySmartFocusDragDrop(this.MediaVMBase.MediaId);
            }
            else if (animType == CannedAnimationType.SmartTracking0)
            {
                this.MediaVMBase.MediaDragger.ApplySmartTrackingDragDrop(this.MediaVMBase.MediaId, 0);
            }
            else if (animType == CannedAnimationType.SmartTracking1)
            {
                this.MediaVMBase.MediaDragger.ApplySmartTrackingDragDrop(this.MediaVMBase.MediaId, 1);
            }
            else if (animType == CannedAnimationType.SmartTracking2)
            {
                this.MediaVMBase.MediaDragger.ApplySmartTrackingDragDrop(this.MediaVMBase.MediaId, 2);
            }
            else if (animType == CannedAnimationType.SmartTracking3)
            {
                this.MediaVMBase.MediaDragger.ApplySmartTrackingDragDrop(this.MediaVMBase.MediaId, 3);
            }
            else
            {
                this.MediaVMBase.KeyframeModifier.AnimationDrop();
                this.SnaplineManager?.FinishSnappedDragging();
            }

            // If the target clip is selected, AnimationBeingAdded is cleared on every selected
            // clip; otherwise only on this one.
            if (this.MediaVMBase.IsSelected)
            {
                foreach (MediaViewModelBase vm in this.TimelineVM.MediaProvider.SelectedMedia())
                {
                    vm.AnimationBeingAdded = false;
                }
            }
            else
            {
                this.MediaVMBase.AnimationBeingAdded = false;
            }
        }
        #endregion
    }
}
