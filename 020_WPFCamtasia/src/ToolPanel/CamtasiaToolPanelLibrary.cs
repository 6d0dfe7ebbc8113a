/*
 * Provides two tool panel pieces: a Slider behavior that pulls the dragged thumb onto nearby snap
 * values, and a repository that holds effect tool items grouped by tool panel category. The
 * behavior finds the slider's thumb once the slider loads, records the mouse position and value
 * when a drag starts, and on each drag step recomputes the value from the mouse offset, snapping
 * it when it falls inside the configured band. The repository fills a category's list from the
 * view model factory, appends user presets reported by the editor interop, drops items whose
 * preset file is deleted, and raises ItemsChanged for the affected category after each change.
 */
using System.Xaml;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using WPFCommonControls.ExtensionMethods;
using Microsoft.Xaml.Behaviors;
using NeverTranslateNS;
using static NeverTranslateNS.NeverTranslateClass;
using System.Collections.Generic;
using WPFCamtasia.ToolPanel.Effects;
using WPFCommonFiles;
using WPFCommonFiles.Helpers;
using WPFCommonFiles.Favorites;
using System.Linq;
using System;
using InteropDependencies;
using IEditorInterop = WPFCommonFiles.Interfaces.IEditorInterop;
using InteropDependencies.Effects;
using InteropDependencies.Timeline;
using WPFCommonFiles.Interfaces;
using EffectData = WPFCommonFiles.Effects.EffectData;

#nullable enable

namespace WPFCamtasia.ToolPanel
{
    /// <summary>
    /// Snaps slider thumb to pre-determined points in the slider range if mouse is within a given % of snap point
    /// </summary>
    public class SliderSnapWithinRangeBehavior : Behavior<Slider>
    {
        /// <summary>
        /// Defaults to null, and OnDragDelta skips snapping entirely while no collection is set.
        /// </summary>
        public static readonly DependencyProperty SnapPointsProperty = DependencyProperty.Register(
            nameof(SnapPoints), typeof(DoubleCollection), typeof(SliderSnapWithinRangeBehavior), new PropertyMetadata(default));

        /// <summary>
        /// Snap point % can range from 0 (no snapping) to 10 (snap range is +- 10% of total slider range)
        /// </summary>
        public static readonly DependencyProperty SnapRangePercentProperty = DependencyProperty.Register(
            nameof(SnapRangePercent), typeof(double), typeof(SliderSnapWithinRangeBehavior), new PropertyMetadata(2d));

        /// <summary>
        /// Values are in the slider's value units and are checked in collection order, so when two
        /// bands overlap, the first listed point wins.
        /// </summary>
        public DoubleCollection SnapPoints
        {
            get => (DoubleCollection)GetValue(SnapPointsProperty);
            set => SetValue(SnapPointsProperty, value);
        }

        /// <summary>
        /// The band is a percentage of Maximum minus Minimum, applied on both sides of each point;
        /// for a 0 to 200 slider the default 2 gives plus or minus 4.
        /// </summary>
        public double SnapRangePercent
        {
            get => (double)GetValue(SnapRangePercentProperty);
            set => SetValue(SnapRangePercentProperty, value);
        }

        /// <summary>
        /// Stays null until Loaded runs, and also stays null if the template has no Track named
        /// PART_Track.
        /// </summary>
        private System.Windows.Controls.Primitives.Thumb? _Thumb;

        /// <summary>
        /// Position in slider coordinate space of where we started the drag of the thumb
        /// </summary>
        private Point _origMousePosition;

        /// <summary>
        /// Value slider is set to when we start the drag of the thumb
        /// </summary>
        private double _origValue;

        /// <summary>
        /// The thumb lookup waits for Loaded so that the slider's template can be searched.
        /// </summary>
        protected override void OnAttached()
        {
            AssociatedObject.Loaded += OnLoaded;
        }

        /// <summary>
        /// When no thumb is found, no drag handlers are attached and the slider keeps its normal
        /// dragging.
        /// </summary>
        private void OnLoaded(object? sender, EventArgs e)
        {
            _Thumb = GetThumbFromSlider(AssociatedObject);
            if (_Thumb is null)
            {
                return;
            }

            _Thumb.DragStarted += OnDragStarted;
            _Thumb.DragDelta += OnDragDelta;
        }

        /// <summary>
        /// Each drag step is measured from this baseline, not by adding up per-step changes, so
        /// rounding from earlier snaps does not build up during a drag.
        /// </summary>
        private void OnDragStarted(object? sender, DragStartedEventArgs e)
        {
            _origMousePosition = AssociatedObject.GetRelativeMousePosition();
            _origValue = AssociatedObject.Value;
        }

        private void OnDragDelta(object? sender, DragDeltaEventArgs e)
        {
            // Holding Ctrl turns snapping off; returning early leaves the event unhandled, so the
            // slider moves the thumb its usual way.
            bool bDisableSnap = ( Keyboard.Modifiers & ModifierKeys.Control ) != 0;

            // _Thumb is known to be non-null here because this handler is only attached after the
            // thumb was found.
            if (!_Thumb!.IsDragging || bDisableSnap || SnapPoints is null)
            {
                return;
            }

            // The pixel to value mapping treats the slider's full ActualWidth as spanning the
            // whole range.
            double totalRange = AssociatedObject.Maximum - AssociatedObject.Minimum;

            // Pixels per unit of range
            double pixelsPerValue = AssociatedObject.ActualWidth / totalRange;

            // Example: width 200 and range 0 to 100 give 2 pixels per value; a drag that started
            // at x 50 with value 40, with the mouse now at x 80, gives 30 / 2 + 40 = 55.
            var newMousePoint = AssociatedObject.GetRelativeMousePosition();

            // Value of the slider based on where the mouse is right now
            double mouseValue = ((newMousePoint.X - _origMousePosition.X) / pixelsPerValue) + _origValue;

            // Range (+-) that if we are within snap to the closest snap value
            double snapRange = totalRange * (SnapRangePercent / 100d);

            // Continuing the example, 2 percent of 100 gives a band of 2, so a snap point of 56
            // accepts 54 through 58 (both ends inclusive) and moves 55 to 56.
            foreach (var snapPoint in SnapPoints)
            {
                double snapDeltaNeg = snapPoint - snapRange;
                double snapDeltaPos = snapPoint + snapRange;

                if (mouseValue >= snapDeltaNeg && mouseValue <= snapDeltaPos)
                {
                     mouseValue = snapPoint;
                     break;
                }
            }

            // Whether or not it snapped, the computed value is set here, and the event is marked
            // handled so that listeners further along the route that skip handled events do not
            // apply their own change.
            AssociatedObject.Value = mouseValue;
            e.Handled = true;
        }

        private System.Windows.Controls.Primitives.Thumb? GetThumbFromSlider(Slider slider)
        {
            // Returns null when the template has no part with that name or the part is not a
            // Track.
            var track = slider.Template.FindName(NeverTranslate("PART_Track"), slider) as Track;
            return track?.Thumb;
        }
    }

    /// <summary>
    /// Keeps one list of effect tool items per category; GetItemsForCategory hands out these same
    /// list objects, so later loads, additions and removals show up in them.
    /// </summary>
    public class ToolItemsRepository : IToolItemsRepository
    {
        public event EventHandler<ToolItemsChangedEventArgs>? ItemsChanged;
        public event EventHandler<ToolPresetCreatedEventArgs>? PresetCreated;

        private readonly IEditorInterop _editorInterop;
        private readonly ITimeline _timelineGate;
        private readonly IEffectControlViewModelFactory _effectControlViewModelFactory;

        /// <summary>
        /// Subscribing here means that any preset created after construction is added to the
        /// matching category's list.
        /// </summary>
        public ToolItemsRepository(IEditorInterop editorInterop, ITimeline timelineGate, IEffectControlViewModelFactory effectControlViewModelFactory)
        {
            _editorInterop = editorInterop ?? throw new ArgumentNullException(nameof(editorInterop));
            _timelineGate = timelineGate ?? throw new ArgumentNullException(nameof(timelineGate));
            _effectControlViewModelFactory = effectControlViewModelFactory ?? throw new ArgumentNullException(nameof(effectControlViewModelFactory));

            _editorInterop.EffectPresetCreated += OnEffectPresetCreated;
        }

        /// <summary>
        /// If a <b>user</b> defined effect preset is created, we need to add it to the tool panel
        /// </summary>
        private void OnEffectPresetCreated(object? sender, EffectPresetCreatedEventArgs e)
        {
            EffectData effectData = new EffectData(e.EffectDef, e.DisplayName, e.EffectFilePath, true, true);

            // For an unsupported or unknown definition this throws, so nothing is added and
            // neither event is raised.
            ToolPanelCategory toolPanelCategory = ToToolPanelCategoryFromPresetEffectInfo(e.EffectDef);

            // LUT presets are recognised only by an exact match on the model name.
            bool bIsLUT = effectData.EffectDef.ModelName == "LutEffect"; // not localized

            var newToolItem = _effectControlViewModelFactory.CreateAnEffect(effectData, FavoritesCategoryHelper.FavoritesCategoryNameFromEffectCategory(e.EffectDef.Category), toolPanelCategory,
                true, bIsLUT, true);

            // The new preset is appended to the category's current list without reloading it, and
            // ItemsChanged is raised before PresetCreated.
            AddItems([newToolItem], toolPanelCategory);

            ItemsChanged?.Invoke(this, new ToolItemsChangedEventArgs()
            {
                ToolPanelCategory = toolPanelCategory
            });

            PresetCreated?.Invoke(this, new ToolPresetCreatedEventArgs()
            {
                EffectDef = e.EffectDef
            });
        }

        /// <summary>
        /// Stores just the effect based tool items
        /// </summary>
        private readonly Dictionary<ToolPanelCategory, List<ToolPanelEffectControlViewModel>> _effectToolItems = [];

        /// <summary>
        /// The list is cleared in place, not replaced, so a reload does not duplicate items and
        /// callers that already hold the list see the new contents; for a category with no case
        /// below the list ends up empty and ItemsChanged is still raised.
        /// </summary>
        public void LoadToolPanelItems(ToolPanelCategory toolPanelCategory)
        {
            if ( _effectToolItems.TryGetValue(toolPanelCategory, out List<ToolPanelEffectControlViewModel>? toolItems))
            {
                // The null-conditional call guards against a null list being stored for a category
                // that was found.
                toolItems?.Clear(); // `key` value can be null, but that just means the key wasn't found and it is before the null "!" action which we are protecting aginst
            }

            // Each case asks the factory for that category's full item set.
            switch (toolPanelCategory)
            {
                case ToolPanelCategory.AudioEffects:
                {
                    IList<ToolPanelEffectControlViewModel> audioEffects = _effectControlViewModelFactory.CreateAudioEffects();

                    AddItems(audioEffects, toolPanelCategory);
                    break;
                }
                case ToolPanelCategory.VisualEffects:
                {
                    IList<ToolPanelEffectControlViewModel> visualEffects = _effectControlViewModelFactory.CreateVisualEffects();

                    AddItems(visualEffects, ToolPanelCategory.VisualEffects);
                    break;
                }
                case ToolPanelCategory.Behaviors:
                {
                    IList<ToolPanelEffectControlViewModel> behaviors = _effectControlViewModelFactory.CreateBehaviors();
                    AddItems(behaviors, ToolPanelCategory.Behaviors);
                    break;
                }
                case ToolPanelCategory.CursorEffects:
                {
                    IList<ToolPanelEffectControlViewModel> cursors = _effectControlViewModelFactory.CreateCursorEffects();
                    AddItems(cursors, ToolPanelCategory.CursorEffects);
                    break;
                }
                case ToolPanelCategory.LeftClickCursorEffects:
                {
                    IList<ToolPanelEffectControlViewModel> cursors = _effectControlViewModelFactory.CreateLeftClickCursorEffects();
                    AddItems(cursors, ToolPanelCategory.LeftClickCursorEffects);
                    break;
                }
                case ToolPanelCategory.RightClickCursorEffects:
                {
                    IList<ToolPanelEffectControlViewModel> cursors = _effectControlViewModelFactory.CreateRightClickCursorEffects();
                    AddItems(cursors, ToolPanelCategory.RightClickCursorEffects);
                    break;
                }
                case ToolPanelCategory.DynamicCaptions:
                {
                    IList<ToolPanelEffectControlViewModel> dynamicCaptions = _effectControlViewModelFactory.CreateDynamicCaptions();
                    AddItems(dynamicCaptions, ToolPanelCategory.DynamicCaptions);

                    break;
                }
            }

            ItemsChanged?.Invoke(this, new ToolItemsChangedEventArgs()
            {
                ToolPanelCategory = toolPanelCategory
            });
        }

        /// <summary>
        /// Creates the category's list on first use; items are not checked for duplicates, and each
        /// one gets delete and rename handlers so the repository can follow later changes to it.
        /// </summary>
        private void AddItems(IList<ToolPanelEffectControlViewModel> toolItems, ToolPanelCategory toolPanelCategory)
        {
            if (!_effectToolItems.ContainsKey(toolPanelCategory))
            {
                _effectToolItems.Add(toolPanelCategory, []);
            }

            foreach (ToolPanelEffectControlViewModel toolItem in toolItems)
            {
                toolItem.PresetableItemViewModel.PresetableItemDeleted += OnToolItemDeleted;
                toolItem.ToolItemRenamed += OnToolItemRenamed;
                _effectToolItems[toolPanelCategory].Add(toolItem);
            }
        }

        /// <summary>
        /// A deleted preset file can appear in several categories, so every category is searched by
        /// file path, and ItemsChanged is raised once for each category that lost items.
        /// </summary>
        private void OnToolItemDeleted(object? sender, PresetableItemDeletedEventArgs e)
        {
            foreach (KeyValuePair<ToolPanelCategory, List<ToolPanelEffectControlViewModel>> kvp in _effectToolItems)
            {
                List<ToolPanelEffectControlViewModel> toolItems = kvp.Value;

                // The matches are copied with ToList first so that removing them does not change
                // the list while it is being enumerated.
                List<ToolPanelEffectControlViewModel> favoriteToolItemsToRemove = toolItems.Where(ti => ti.FilePath.Equals(e.FilePath)).ToList();

                foreach (var toolItemToRemove in favoriteToolItemsToRemove)
                {
                    // Unfavoriting runs before the item is dropped, so the favorites side still
                    // sees a live item.
                    if (toolItemToRemove.FavoriteViewModel.IsFavorited)
                    {
                        // This will result in another callback that removes it from favorites
                        toolItemToRemove.FavoriteViewModel.IsFavoritedCommand.Execute(false);
                    }

                    // Detaching the handlers stops a removed item from raising further changes in
                    // the repository.
                    toolItemToRemove.PresetableItemViewModel.PresetableItemDeleted -= OnToolItemDeleted;
                    toolItemToRemove.ToolItemRenamed -= OnToolItemRenamed;
                    toolItems.Remove(toolItemToRemove);
                }

                if (favoriteToolItemsToRemove.Any())
                {
                    ItemsChanged?.Invoke(this, new ToolItemsChangedEventArgs()
                    {
                        ToolPanelCategory = kvp.Key
                    });
                }
            }
        }

        /// <summary>
        /// A rename does not change the stored lists; it only tells listeners to refresh the item's
        /// category.
        /// </summary>
        private void OnToolItemRenamed(object? sender, ToolItemRenamedEventArgs e)
        {
            ItemsChanged?.Invoke(this, new ToolItemsChangedEventArgs()
            {
                ToolPanelCategory = e.ToolPanelCategory
            });
        }

        /// <summary>
        /// An unknown category gets a new empty list that is not stored, so adding to it has no
        /// effect on the repository.
        /// </summary>
        public IList<ToolPanelEffectControlViewModel> GetItemsForCategory(ToolPanelCategory toolPanelCategory)
        {
            if (_effectToolItems.ContainsKey(toolPanelCategory))
            {
                return _effectToolItems[toolPanelCategory];
            }
            else
            {
                return [];
            }
        }


        /// <summary>
        /// Given the effect definition for a preset created by the user, return the applicable tool panel category
        /// </summary>
        private ToolPanelCategory ToToolPanelCategoryFromPresetEffectInfo(EffectDef effectDef)
        {
            // Captions skip the model checks; every other preset must be a supported effect and
            // must not be one of the three excluded model names.
            string modelName = effectDef.ModelName;

            if(effectDef.Category != "caption")
            {
                if (modelName == "Hot Spot" || modelName == "Clip Speed" || modelName == "CursorPath")
                {
                    throw new InvalidOperationException(NeverTranslate("Unexpected as cannot make a preset for these effects"));
                }

                if (!_timelineGate.IsSupportedEffect(modelName))
                {
                    throw new InvalidOperationException(NeverTranslate("Unsupported; cannot make a preset for unsupported effects"));
                }
            }

            switch (effectDef.Category)
            {
                case "categoryAudioEffects":
                {
                    return ToolPanelCategory.AudioEffects;
                }
                case "categoryVisualEffects":
                {
                    return ToolPanelCategory.VisualEffects;
                }
                case "categoryBehaviors":
                {
                    return ToolPanelCategory.Behaviors;
                }
                case "categoryCursorEffects":
                {
                    return ToolPanelCategory.CursorEffects;
                }
                case "caption":
                {
                    return ToolPanelCategory.DynamicCaptions;
                }
                // Click effects are split into left and right by model name, and a model that
                // matches neither throws.
                case "categoryClickEffects":
                {
                    if (EffectHelper.IsLeftCursorClickEffect(modelName))
                    {
                        return ToolPanelCategory.LeftClickCursorEffects;
                    }
                    else if (EffectHelper.IsRightCursorClickEffect(modelName))
                    {
                        return ToolPanelCategory.RightClickCursorEffects;
                    }
                    else
                    {
                        throw new InvalidOperationException(NeverTranslate("Unable to determine cursor click effect category from effect name"));
                    }
                }
                // Any category string not listed above throws rather than placing the preset in a
                // guessed category.
                default:
                {
                    throw new InvalidOperationException(NeverTranslate("Cannot determine tool panel category"));
                }
            }
        }
    }
}
