/*
 * Keeps the user's bridge choices (look, layout, background, filter, size and effects) in step
 * across the persisted config, the bridge gate and the item view models. LoadSelections does one
 * of two things: it copies the gate's current state, or it reads persisted values, checks each
 * against the items the factory offers and pushes the valid ones into the gate. The cached
 * selection fields it fills are read by InitializeSelection to mark items selected, changed by
 * UpdateBridgeSelection when a BridgeSelectionChangedEvent arrives, and written back by
 * SaveSelections. Effects are not cached: they are re-read from the gate each time and applied by
 * toggling only the differences.
 */
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using WPFCommonFiles;
using WPFElementsRes.Properties;
using static InteropDependencies.Bridge.IBridgeGate;

namespace WPFCommonFiles.Bridge
{
    public class BridgeSelector : WPFCommonFiles.Bridge.IBridgeSelector
    {
        public const string DefaultBackground = "backgrounds/cooltonesshifting.tscshadervid";
        /// <summary>
        /// Look id used by LoadLook when the persisted look is missing or is not among the looks
        /// the factory offers.
        /// </summary>
        public const string DefaultLook = "958d4cad-aa64-4b6c-beac-4acd931c9256";

        private readonly WPFCommonFiles.Bridge.IBridgeConfig _bridgeConfig;
        private readonly InteropDependencies.Bridge.IBridgeGate _bridgeGate;
        private readonly WPFCommonFiles.Bridge.IBridgeItemsFactory _bridgeItemsFactory;
        private readonly WPFCommonFiles.Bridge.IBridgeBackgroundsRetriever _bridgeBackgroundsRetriever;
        private readonly WPFCommonFiles.Bridge.IBridgeFiltersRetriever _bridgeFiltersRetriever;
        private readonly IEventAggregator _eventAggregator;
        private string _selectedLayout;
        private string _selectedBackground;
        private string _selectedFilter;
        private string _selectedLook;
        /// <summary>
        /// Screen effects added to the applied ones when nothing was persisted for ScreenEffects;
        /// only those not already applied get toggled.
        /// </summary>
        private readonly string[] _defaultScreenEffects = new[] { "CursorScale", "CursorShadow", "CursorPhysics", "CursorMotionBlur", "LeftClickScaling" };

        /// <summary>
        /// Starts as Full and is replaced by LoadLook, LoadLayout, the aspect-ratio rule or
        /// selection events; SaveSelections persists it.
        /// </summary>
        private InteropDependencies.Bridge.BridgeSize _selectedSize = InteropDependencies.Bridge.BridgeSize.Full;

        public BridgeSelector(
            WPFCommonFiles.Bridge.IBridgeConfig bridgeConfig,
            InteropDependencies.Bridge.IBridgeGate bridgeGate,
            WPFCommonFiles.Bridge.IBridgeItemsFactory bridgeItemsFactory,
            WPFCommonFiles.Bridge.IBridgeBackgroundsRetriever bridgeBackgroundsRetriever,
            WPFCommonFiles.Bridge.IBridgeFiltersRetriever bridgeFiltersRetriever,
            IEventAggregator eventAggregator)
        {
            // Every dependency is required, and a null one fails construction before the event
            // subscription below is made.
            _bridgeConfig = bridgeConfig ?? throw new ArgumentNullException(nameof(bridgeConfig));
            _bridgeGate = bridgeGate ?? throw new ArgumentNullException(nameof(bridgeGate));
            _bridgeItemsFactory = bridgeItemsFactory ?? throw new ArgumentNullException(nameof(bridgeItemsFactory));
            _bridgeBackgroundsRetriever = bridgeBackgroundsRetriever ?? throw new ArgumentNullException(nameof(bridgeBackgroundsRetriever));
            _bridgeFiltersRetriever = bridgeFiltersRetriever ?? throw new ArgumentNullException(nameof(bridgeFiltersRetriever));
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));

            // From here on, user clicks update the cached fields, so InitializeSelection and
            // SaveSelections see them.
            _eventAggregator.GetEvent<BridgeSelectionChangedEvent>().Subscribe(UpdateBridgeSelection);
        }

        /// <summary>
        /// Timeline callers only mirror what the gate already holds and apply nothing; other
        /// callers restore persisted values and push them into the gate.
        /// </summary>
        public void LoadSelections(BridgeInitiatorId bridgeInitiatorId)
        {
            if (bridgeInitiatorId == BridgeInitiatorId.Timeline)
            {
                _selectedSize = BridgeSizeForDimension();
                _selectedLayout = _bridgeGate.GetCurrentLayoutId();
                _selectedFilter = _bridgeGate.GetCurrentFilter();
                _selectedBackground = _bridgeGate.GetCurrentBackground();
                _selectedLook = _bridgeGate.GetCurrentLook();
            }
            else
            {
                // Load persisted selections. Note: This longer term eventual goal is to call GetCurrentSelection()
                //  from the (non EditPanel) TimelineWin so the behavior is the same. In order to stop the priplugin
                //  from bugging out, we need to optimize the plugin initialization so it doesnt happen until we are
                //  at the state of the Timeline window being initialized and opened
                var persistedSelection = _bridgeConfig.ReadValues();
                LoadSelections(persistedSelection);
            }
        }

        /// <summary>
        /// A key missing from the map is passed on as null, which each loader treats as nothing
        /// persisted. Look runs before layout, so a valid persisted layout's size overrides the
        /// size LoadLook chose.
        /// </summary>
        public void LoadSelections(IDictionary<BridgeToolOption, string[]> selections)
        {
            // Without visual media nothing is applied, and the cached fields keep their previous
            // values.
            if (!_bridgeGate.HasVisualMedia()) { return; }

            LoadLook(selections.ContainsKey(BridgeToolOption.Look) ? selections[BridgeToolOption.Look] : null);
            LoadLayout(selections.ContainsKey(BridgeToolOption.Layout) ? selections[BridgeToolOption.Layout] : null);
            LoadBackground(selections.ContainsKey(BridgeToolOption.Background) ? selections[BridgeToolOption.Background] : null);
            LoadEffects(selections);
            LoadFilter(selections.ContainsKey(BridgeToolOption.Filters) ? selections[BridgeToolOption.Filters] : null);
        }

        /// <summary>
        /// Only the first id counts. A missing or unknown look falls back to DefaultLook, with the
        /// saved size or, if none is saved, the aspect-ratio size; a known look uses the saved size
        /// or Full. Size and look are pushed to the gate in both branches.
        /// </summary>
        private void LoadLook(string[] looks)
        {
            _selectedLook = looks?.FirstOrDefault();

            var availableLooks = _bridgeItemsFactory.GetBridgeItems(BridgeToolOption.Look);
            bool isKnownLook = availableLooks.Any(i => i.Id == _selectedLook);

            if (!isKnownLook)
            {
                _selectedLook = DefaultLook;
                _selectedSize = _bridgeConfig.GetBridgeSize() ?? BridgeSizeForDimension();
            }
            else
            {
                _selectedSize = _bridgeConfig.GetBridgeSize() ?? InteropDependencies.Bridge.BridgeSize.Full;
            }

            _bridgeGate.SetSize(_selectedSize.GetSize());
            _bridgeGate.SetLook(_selectedLook, _selectedSize);

        }

        /// <summary>
        /// Media taller than 1.25 times its width gets PiP. For example, 1080 wide by 1920 high
        /// gives 1.78, so PiP, while 1920 by 1080 gives 0.56, so Full. With double division a zero
        /// width gives infinity (PiP), or NaN for 0/0, which fails the test and gives Full.
        /// </summary>
        private InteropDependencies.Bridge.BridgeSize BridgeSizeForDimension()
        {
            System.Windows.Size dimension = _bridgeGate.GetBridgeDimensions();
            if (dimension.Height / dimension.Width > 1.25)
            {
                return InteropDependencies.Bridge.BridgeSize.PiP;
            }
            else
            {
                return InteropDependencies.Bridge.BridgeSize.Full;
            }
        }

        /// <summary>
        /// Screen and camera effects are each loaded when that recording exists; the generic
        /// Effects list is used only when neither exists. Audio effects are handled last in every
        /// case.
        /// </summary>
        private void LoadEffects(IDictionary<BridgeToolOption, string[]> selections)
        {
            bool hasScreenRecording = _bridgeGate.HasScreenRecording();
            bool hasCameraRecording = _bridgeGate.HasCameraRecording();

            if (hasScreenRecording)
            {
                LoadVisualEffects(selections.ContainsKey(BridgeToolOption.ScreenEffects) ? selections[BridgeToolOption.ScreenEffects] : null, BridgeToolOption.ScreenEffects);
            }

            if (hasCameraRecording)
            {
                LoadVisualEffects(selections.ContainsKey(BridgeToolOption.CameraEffects) ? selections[BridgeToolOption.CameraEffects] : null, BridgeToolOption.CameraEffects);
            }

            if (!hasScreenRecording && !hasCameraRecording)
            {
                LoadVisualEffects(selections.ContainsKey(BridgeToolOption.Effects) ? selections[BridgeToolOption.Effects] : null, BridgeToolOption.Effects);
            }
            LoadAudioEffects();
        }

        /// <summary>
        /// The noise-removal audio effect is toggled once when microphone audio exists and the
        /// saved flag, written by SaveSelections, is set.
        /// </summary>
        private void LoadAudioEffects()
        {
            if (_bridgeGate.HasMicrophoneAudio())
            {
                if (_bridgeConfig.GetAINoiseRemovalIsSelected())
                {
                    _bridgeGate.ToggleAudioEffect("VSTEffect-DFN3NoiseRemoval");
                }
            }
        }

        /// <summary>
        /// Brings the gate's applied effects for one option to a desired set by toggling only the
        /// symmetric difference. For example, with applied {A, B} and desired {B, C}, the
        /// intersection is {B}; Concat gives A, B, B, C, and Except removes B and any duplicates,
        /// so A and C are each toggled exactly once.
        /// </summary>
        private void LoadVisualEffects(string[] effects, BridgeToolOption toolOption)
        {
            // Keeps only the persisted ids the factory still offers for this option, in their
            // original order.
            string[] ValidEffects(IEnumerable<string> l, IEnumerable<IBridgeItemViewModel> applicableEffects)
            {
                return l.Where(n => applicableEffects.Any(j => j.Id == n)).ToArray();
            }

            var currentEffects = toolOption switch
            {
                BridgeToolOption.ScreenEffects => _bridgeGate.GetAppliedScreenEffects(),
                BridgeToolOption.CameraEffects => _bridgeGate.GetAppliedCameraEffects(),
                BridgeToolOption.Effects => _bridgeGate.GetAppliedEffects(),
                _ => new List<string>(),
            };

            // With nothing persisted, the desired set is the current one plus the defaults for
            // screen effects, so only defaults not yet applied are toggled.
            if (effects is null)
            {
                string[] defaultEffectsToUse = toolOption == BridgeToolOption.ScreenEffects ? _defaultScreenEffects : Array.Empty<string>();
                effects = currentEffects.Concat(defaultEffectsToUse).ToArray();
            }
            else
            {
                // A persisted array such as the single empty string that SaveSelections writes for
                // no effects filters down to empty, so every currently applied effect gets toggled
                // off.
                effects = toolOption switch
                {
                    BridgeToolOption.Effects => ValidEffects(effects, _bridgeItemsFactory.GetBridgeItems(BridgeToolOption.Effects)),
                    BridgeToolOption.ScreenEffects => ValidEffects(effects, _bridgeItemsFactory.GetBridgeItems(BridgeToolOption.ScreenEffects)),
                    BridgeToolOption.CameraEffects => ValidEffects(effects, _bridgeItemsFactory.GetBridgeItems(BridgeToolOption.CameraEffects)),
                    _ => Array.Empty<string>()
                };
            }

            var intersection = currentEffects.Intersect(effects);
            foreach (var effect in currentEffects.Concat(effects).Except(intersection))
            {
                if (toolOption == BridgeToolOption.ScreenEffects)
                {
                    _bridgeGate.ToggleScreenEffect(effect);
                }

                if (toolOption == BridgeToolOption.CameraEffects)
                {
                    _bridgeGate.ToggleCameraEffect(effect);
                }

                if (toolOption == BridgeToolOption.Effects)
                {
                    _bridgeGate.ToggleEffect(effect);
                }
            }
        }

        /// <summary>
        /// A layout is applied only if its id is non-empty, the factory has it as a
        /// BridgeLayoutViewModel and the gate says it fits the timeline's stream count. Otherwise
        /// the gate's current layout is adopted without calling SetLayout or changing the size.
        /// </summary>
        private void LoadLayout(string[] layouts)
        {
            var layoutId = layouts?.FirstOrDefault();

            _selectedLayout = string.Empty;
            var layoutFound = _bridgeItemsFactory.GetBridgeItems(BridgeToolOption.Layout).FirstOrDefault(i => i.Id == layoutId) as BridgeLayoutViewModel;
            if (!string.IsNullOrEmpty(layoutId) && layoutFound != null)
            {
                // The layout needs to apply to the inputs on the timeline so we'll check here if the selected layout is applicable
                bool layoutMatchesStreamNumber = _bridgeGate.LayoutMatchesRevStreamNumber(layoutId);
                if (layoutMatchesStreamNumber)
                {
                    _selectedLayout = layoutId;
                }
            }

            if (string.IsNullOrEmpty(_selectedLayout))
            {
                _selectedLayout = _bridgeGate.GetCurrentLayoutId();
                return;
            }

            // Reaching here means layoutFound is non-null, since _selectedLayout is set to a
            // non-empty value only inside that check.
            _selectedSize = layoutFound.Size;
            _bridgeGate.SetLayout(_selectedLayout, _selectedSize);
        }

        private void LoadBackground(string[] backgrounds)
        {
            // A null array, an empty array or a null first entry leaves the gate's background in
            // place and just mirrors it.
            if (backgrounds?.FirstOrDefault() is null)
            {
                _selectedBackground = _bridgeGate.GetCurrentBackground();
                return;
            }

            _selectedBackground = backgrounds == null ? DefaultBackground : backgrounds[0];

            // A blank id stays cached, so it is saved again, but nothing is applied.
            if (string.IsNullOrWhiteSpace(_selectedBackground)) { return; }

            // Matching ignores case and slash direction. An id the retriever no longer lists stays
            // cached, but the gate's background is left unchanged.
            var backgroundFound = _bridgeBackgroundsRetriever.GetBackgrounds().FirstOrDefault(b => IsMatching(b.Id, _selectedBackground));
            if (backgroundFound is not null)
            {
                _bridgeGate.SetBackground(backgroundFound.FilePath);
            }
        }

        /// <summary>
        /// The first entry is cached even when it cannot be applied, so SaveSelections writes it
        /// back. It reaches the gate only with camera recording, a non-blank value and a place in
        /// the retriever's filter list.
        /// </summary>
        private void LoadFilter(string[] filters)
        {
            _selectedFilter = filters == null ? string.Empty : filters[0];

            if (!_bridgeGate.HasCameraRecording()) { return; }
            if (string.IsNullOrWhiteSpace(_selectedFilter)) { return; }
            if (!_bridgeFiltersRetriever.GetFilters().Contains(_selectedFilter)) { return; }

            _bridgeGate.ApplyFilter(_selectedFilter);
        }

        /// <summary>
        /// Converts both ids to the alternate separator and compares them without regard to case;
        /// on Windows, "Backgrounds\Blue" and "backgrounds/blue" match. Both ids must be non-null,
        /// because Replace is called on each.
        /// </summary>
        private bool IsMatching(string id1, string id2)
        {
            StringComparison c = StringComparison.OrdinalIgnoreCase;
            return id1.Replace(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar).Equals(id2.Replace(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar), c);
        }

        /// <summary>
        /// Marks the factory's items for one option as selected, using the cached fields or, for
        /// effect options, the gate's applied lists.
        /// </summary>
        public void InitializeSelection(BridgeToolOption bridgeToolOption)
        {
            var bridgeItems = _bridgeItemsFactory.GetBridgeItems(bridgeToolOption).ToList();

            // Set fixed brushes to a selected state:
            if (bridgeToolOption == BridgeToolOption.Background)
            {
                // A blank cached background leaves every item's IsSelected as it was.
                if (!string.IsNullOrWhiteSpace(_selectedBackground))
                {
                    bridgeItems.ForEach(i => i.IsSelected = IsMatching(i.Id, _selectedBackground));
                }
            }
            else if (bridgeToolOption == BridgeToolOption.Filters)
            {
                // Runs only when no filter item is already selected; an item becomes selected when
                // its id contains the cached filter as a substring.
                if (!bridgeItems.Any(i => i.IsSelected) && !string.IsNullOrWhiteSpace(_selectedFilter)) 
                { 
                    bridgeItems.ForEach(i => i.IsSelected = i.Id.Contains(_selectedFilter)); 
                }
            }
            else if (bridgeToolOption == BridgeToolOption.Layout)
            {
                if (!string.IsNullOrWhiteSpace(_selectedLayout)) 
                { 
                    bridgeItems.ForEach(l => l.IsSelected = l.Id == _selectedLayout); 
                }
            }
            else if (bridgeToolOption == BridgeToolOption.Look)
            {
                // A look is selected only if both its id and its size match, so the same look id
                // in another size stays unselected.
                bridgeItems.ForEach(l => l.IsSelected = l.Id == _selectedLook && l is BridgeLookViewModel look && look.Size == _selectedSize);
            }
            else if (bridgeToolOption == BridgeToolOption.Effects)
            {
                var appliedEffects = _bridgeGate.GetAppliedEffects();
                bridgeItems.ForEach(i => i.IsSelected = appliedEffects.Contains(i.Id));
            }
            else if (bridgeToolOption == BridgeToolOption.ScreenEffects)
            {
                var appliedEffects = _bridgeGate.GetAppliedScreenEffects();
                bridgeItems.ForEach(i => i.IsSelected = appliedEffects.Contains(i.Id));
            }
            else if (bridgeToolOption == BridgeToolOption.CameraEffects)
            {
                var appliedEffects = _bridgeGate.GetAppliedCameraEffects();
                bridgeItems.ForEach(i => i.IsSelected = appliedEffects.Contains(i.Id));
            }
        }

        /// <summary>
        /// Updates the item view models for the event's option, then caches the id of the resulting
        /// selection. Effects are not cached here because they are read from the gate.
        /// </summary>
        private void UpdateBridgeSelection(BridgeSelectionChangedEventArgs eventArgs)
        {
            var bridgeToolOption = eventArgs.BridgeToolOption;
            var id = eventArgs.Id;
            var bridgeItems = _bridgeItemsFactory.GetBridgeItems(bridgeToolOption).ToList();

            if (bridgeToolOption == BridgeToolOption.Look)
            {
                bridgeItems.ForEach(i => i.IsSelected = i.Id == id && i is BridgeLookViewModel look && look.Size == eventArgs.BridgeSize);
                // A look change re-reads background and layout from the gate and takes the size
                // from the event.
                _selectedBackground = _bridgeGate.GetCurrentBackground();
                _selectedLayout = _bridgeGate.GetCurrentLayoutId();
                _selectedSize = eventArgs.BridgeSize;
            }

            if (bridgeToolOption == BridgeToolOption.Layout)
            {
                bridgeItems.ForEach(i => i.IsSelected = i.Id == id);
                _selectedSize = eventArgs.BridgeSize;
            }

            if (bridgeToolOption == BridgeToolOption.Background || bridgeToolOption == BridgeToolOption.Filters)
            {
                // Single choice with toggle: clicking the selected item clears it, so updatedId
                // becomes empty, and clicking another item selects only that one. Each item tests
                // its own old IsSelected during the pass.
                bridgeItems.ForEach(i => i.IsSelected = i.Id == id && !i.IsSelected);
            }

            if (bridgeToolOption == BridgeToolOption.ScreenEffects ||
                bridgeToolOption == BridgeToolOption.CameraEffects ||
                bridgeToolOption == BridgeToolOption.Effects)
            {
                var item = bridgeItems.FirstOrDefault(i => i.Id == id)!;
                // Effects allow several choices, so only the clicked item flips.
                item.IsSelected = !item.IsSelected;
            }

            // The first selected item wins; if none is selected, an empty string is stored.
            var updatedId = bridgeItems.FirstOrDefault(i => i.IsSelected)?.Id ?? string.Empty;
            switch (bridgeToolOption)
            {
                case BridgeToolOption.Layout:
                    _selectedLayout = updatedId; break;
                case BridgeToolOption.Background:
                    _selectedBackground = updatedId; break;
                case BridgeToolOption.Filters:
                    _selectedFilter = updatedId; break;
                case BridgeToolOption.Look:
                    _selectedLook = updatedId; break;
            }
        }

        /// <summary>
        /// Builds the persisted map only for enabled tools, so a disabled tool's key is absent and
        /// loads as null next time. It then saves the size and, when microphone audio exists, the
        /// noise-removal flag.
        /// </summary>
        public void SaveSelections(IEnumerable<BridgeTool> bridgeTools)
        {
            // Drops the noise-removal id, which is stored as its own flag, and any id the factory
            // doesn't offer. An empty result becomes one empty string, so loading sees an explicit
            // empty choice instead of null, which would add the defaults.
            string[] FilterEffects(IEnumerable<string> effects, IEnumerable<IBridgeItemViewModel> applicableEffects)
            {
                var validEffects = effects.Where(i => i != "VSTEffect-DFN3NoiseRemoval" && applicableEffects.Any(o => o.Id == i));
                return validEffects.Any() ? validEffects.ToArray() : new[] { string.Empty };
            }

            var bridgeSelection = new Dictionary<BridgeToolOption, string[]>();
            bool isNoiseRemovalSelected = false;
            foreach (var tool in bridgeTools)
            {
                if (tool.IsEnabled)
                {
                    // Read only for screen or camera tools and empty for other options; it feeds
                    // both the saved list and the noise-removal check below.
                    var currentScreenEffects = tool.Option == BridgeToolOption.ScreenEffects ? _bridgeGate.GetAppliedScreenEffects() :
                        tool.Option == BridgeToolOption.CameraEffects ? _bridgeGate.GetAppliedCameraEffects() :
                        new List<string>();
                    bridgeSelection[tool.Option] = tool.Option switch
                    {
                        BridgeToolOption.Layout => new[] { _selectedLayout },
                        BridgeToolOption.Background => new[] { _selectedBackground },
                        BridgeToolOption.Effects => FilterEffects(_bridgeGate.GetAppliedEffects(), _bridgeItemsFactory.GetBridgeItems(BridgeToolOption.Effects)),
                        BridgeToolOption.ScreenEffects => FilterEffects(currentScreenEffects, _bridgeItemsFactory.GetBridgeItems(BridgeToolOption.ScreenEffects)),
                        BridgeToolOption.CameraEffects => FilterEffects(currentScreenEffects, _bridgeItemsFactory.GetBridgeItems(BridgeToolOption.CameraEffects)),
                        BridgeToolOption.Filters => new[] { _selectedFilter },
                        BridgeToolOption.Look => new[] { _selectedLook },
                        _ => throw new NotSupportedException()
                    };
                    // Once the applied list of any enabled screen or camera tool contains the
                    // noise-removal id, the flag stays true.
                    if (!isNoiseRemovalSelected)
                    {
                        isNoiseRemovalSelected = currentScreenEffects.Any(i => i == "VSTEffect-DFN3NoiseRemoval");
                    }
                }
            }

            _bridgeConfig.SaveValues(bridgeSelection);
            _bridgeConfig.SaveBridgeSize(_selectedSize);
            if (_bridgeGate.HasMicrophoneAudio())
            {
                _bridgeConfig.SetAINoiseRemovalIsSelected(isNoiseRemovalSelected);
            }
        }
    }
}
