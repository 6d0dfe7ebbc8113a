/*
 * Builds and caches the item view models for each bridge tool option. GetBridgeItems dispatches on
 * the option. Most lists are filled on first request from the gate or a retriever and then
 * returned from cache. Backgrounds are built once through a Lazy and never rebuilt. Initialize
 * empties every list cache and deselects backgrounds that already exist, so later requests rebuild
 * items from the current state; ClearLayouts drops only the layouts. Effect lists are sorted by
 * display name. Callers receive the cached list instances themselves.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Prism.Events;
using InteropDependencies;
using IEditorInterop = WPFCommonFiles.Interfaces.IEditorInterop;
using InteropDependencies.ApplicationInfo;
using InteropDependencies.Bridge;
using InteropDependencies.ExternalWebAccess;
using WPFCommonFiles.Effects;
using SharedManagedTypes.Logging;

namespace WPFCommonFiles.Bridge
{
    public class BridgeItemsFactory : IBridgeItemsFactory
    {
        private readonly IBridgeGate _bridgeGate;
        private readonly IBridgeEffectsRetriever _bridgeEffectsRetriever;
        private readonly IBridgeBackgroundsRetriever _bridgeBackgroundsRetriever;
        private readonly IBridgeFiltersRetriever _bridgeFiltersRetriever;
        private readonly IProgramInfoGate _programInfoGate;
        private readonly IEditorInterop _editorInterop;
        private readonly IEventAggregator _eventAggregator;
        private readonly IErrorLogger _errorLogger;
        private readonly IUrlLauncherGate _urlLauncherGate;
        /// <summary>
        /// Background view models survive Initialize; only their IsSelected flag is reset.
        /// </summary>
        private readonly Lazy<IEnumerable<IBridgeItemViewModel>> _backgrounds;

        private readonly List<IBridgeItemViewModel> _looks = new List<IBridgeItemViewModel>();
        private readonly List<IBridgeItemViewModel> _layouts = new List<IBridgeItemViewModel>();
        private readonly List<IBridgeItemViewModel> _effects = new List<IBridgeItemViewModel>();
        private readonly List<IBridgeItemViewModel> _filters = new List<IBridgeItemViewModel>();
        /// <summary>
        /// Not readonly, because the screen and camera getters replace these lists with freshly
        /// built ones instead of filling them.
        /// </summary>
        private List<IBridgeItemViewModel> _screenEffects = new List<IBridgeItemViewModel>();
        private List<IBridgeItemViewModel> _cameraEffects = new List<IBridgeItemViewModel>();

        public BridgeItemsFactory(IBridgeGate bridgeGate, IBridgeEffectsRetriever bridgeEffectsRetriever, IBridgeBackgroundsRetriever bridgeBackgroundsRetriever,
            IBridgeFiltersRetriever bridgeFiltersRetriever, IProgramInfoGate programInfoGate, IEditorInterop editorInterop, IEventAggregator eventAggregator, IErrorLogger errorLogger, IUrlLauncherGate urlLauncherGate)
        {
            _bridgeGate = bridgeGate ?? throw new ArgumentNullException(nameof(bridgeGate));
            _bridgeEffectsRetriever = bridgeEffectsRetriever ?? throw new ArgumentNullException(nameof(bridgeEffectsRetriever));
            _bridgeBackgroundsRetriever = bridgeBackgroundsRetriever ?? throw new ArgumentNullException(nameof(bridgeBackgroundsRetriever));
            _bridgeFiltersRetriever = bridgeFiltersRetriever ?? throw new ArgumentNullException(nameof(bridgeFiltersRetriever));
            _programInfoGate = programInfoGate ?? throw new ArgumentNullException(nameof(programInfoGate));
            _editorInterop = editorInterop ?? throw new ArgumentNullException(nameof(editorInterop));
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
            _errorLogger = errorLogger ?? throw new ArgumentNullException(nameof(errorLogger));
            _urlLauncherGate = urlLauncherGate ?? throw new ArgumentNullException(nameof(urlLauncherGate));

            // GetBackgrounds runs once, on the first access to Value.
            _backgrounds = new Lazy<IEnumerable<IBridgeItemViewModel>>(GetBackgrounds);
        }

        public void Initialize()
        {
            _effects.Clear();
            _filters.Clear();
            _layouts.Clear();
            _screenEffects.Clear();
            _cameraEffects.Clear(); 
            _looks.Clear();

            // Checking IsValueCreated avoids building backgrounds only to deselect them.
            if(_backgrounds.IsValueCreated)
            {
                foreach (var item in _backgrounds.Value)
                {
                    item.IsSelected = false;
                }
            }
        }

        public IEnumerable<IBridgeItemViewModel> GetBridgeItems(BridgeToolOption bridgeToolOption)
        {
            switch (bridgeToolOption)
            {
                case BridgeToolOption.Layout:
                    return GetLayouts();
                case BridgeToolOption.Background:
                    return _backgrounds.Value;
                case BridgeToolOption.Effects:
                    return GetEffects();
                case BridgeToolOption.ScreenEffects:
                    return GetScreenEffects();
                case BridgeToolOption.CameraEffects:
                    return GetCameraEffects();
                case BridgeToolOption.Filters:
                    return GetFilters();
                case BridgeToolOption.Look:
                    return GetLooks();
                default:
                    // An unhandled option yields null rather than an empty list.
                    return null;
            }
        }

        private List<IBridgeItemViewModel> GetLooks()
        {
            // Any() serves as the cache test, so a source that returns no looks is queried again
            // on every request.
            if (_looks.Any()) return _looks; 

            var looks = _bridgeGate.GetLooks();

            foreach (var look in looks)
            {
                // Each look yields a landscape item followed by a portrait item, so n looks give
                // 2n entries; the template selector picks a layout from each item's Size.
                _looks.Add(new BridgeLookViewModel(_bridgeGate, _errorLogger, _eventAggregator, look, BridgeSize.Large));
                _looks.Add(new BridgeLookViewModel(_bridgeGate, _errorLogger, _eventAggregator, look, BridgeSize.PortraitLarge));
            }

            return _looks;
        }

        private List<IBridgeItemViewModel> GetFilters()
        {
            if(_filters.Any()) return _filters;

            var filterPaths = _bridgeFiltersRetriever.GetFilters();

            foreach (string filterPath in filterPaths)
            {
                // The filter view model starts loading its thumbnail as soon as it is constructed.
                _filters.Add(new BridgeFilterViewModel(filterPath, _bridgeGate, _editorInterop, _eventAggregator));
            }

            return _filters;
        }

        private List<IBridgeItemViewModel> GetScreenEffects()
        {
            if(_screenEffects.Any()) return _screenEffects;

            var screenEffects = _bridgeEffectsRetriever.GetScreenEffects();
            // Assigns a new list, so a reference to the earlier empty list is not updated.
            _screenEffects = GetEffects(screenEffects, BridgeToolOption.ScreenEffects);

            return _screenEffects;
        }

        private List<IBridgeItemViewModel> GetCameraEffects()
        {
            // Only the list is cached; the background removal check below runs on every request.
            if (!_cameraEffects.Any())
            {
                var cameraEffects = _bridgeEffectsRetriever.GetCameraEffects();
                _cameraEffects = GetEffects(cameraEffects, BridgeToolOption.CameraEffects);
            }

            var backgroundRemoval = _cameraEffects.FirstOrDefault(e => e.Id == "BackgroundRemoval");
            // Matched by exact Id; it is enabled only while the gate reports GPU support, and it
            // is re-evaluated on each call.
            if (backgroundRemoval != null)
                backgroundRemoval.IsEnabled = _bridgeGate.GPUSupportsAIEngine();

            return _cameraEffects;
        }

        private List<IBridgeItemViewModel> GetEffects()
        {
            if (_effects.Any()) return _effects;

            IEnumerable<(string id, string name)> allEffects = _bridgeEffectsRetriever.GetEffects();
            // Unlike the screen and camera caches, this readonly list is filled in place.
            _effects.AddRange(GetEffects(allEffects, BridgeToolOption.Effects));

            return _effects;
        }

        private List<IBridgeItemViewModel> GetEffects(IEnumerable<(string id, string name)> allEffects, BridgeToolOption toolOption)
        {
            var effects = new List<IBridgeItemViewModel>();
            var effectThumbnailImagesFolder = _programInfoGate.GetBridgeEffectThumbnailImagesFolder();

            foreach ((string modelName, string name) in allEffects)
            {
                // The thumbnail path joins the thumbnail folder with the tuple's second element;
                // for example, folder Thumbs and name x.png give Thumbs\x.png.
                string effectThumbnailPathName = Path.Combine(effectThumbnailImagesFolder, name);
                var bridgeEffectItemViewModel = new BridgeEffectItemViewModel(modelName, effectThumbnailPathName,
                    _bridgeGate, _eventAggregator, _urlLauncherGate, toolOption);
                effects.Add(bridgeEffectItemViewModel);
            }

            // Items are ordered by the display name found for each Id, ignoring case; List.Sort is
            // not stable, so items with equal names can come out in either order.
            effects.Sort((effect1, effect2) => string.Compare(EffectDisplayNameFinder.FromModelName(effect1.Id), EffectDisplayNameFinder.FromModelName(effect2.Id), StringComparison.OrdinalIgnoreCase));

            return effects;
        }

        private IEnumerable<IBridgeItemViewModel> GetBackgrounds()
        {
            // Runs only through the Lazy, so whatever backgrounds the retriever returns on first
            // request stay fixed for this factory's life.
            var backgrounds = _bridgeBackgroundsRetriever.GetBackgrounds();
            var bridgeItemViewModels = new List<IBridgeItemViewModel>();

            foreach (var background in backgrounds)
            {
                bridgeItemViewModels.Add(new BridgeBackgroundItemViewModel(background, _bridgeGate, _eventAggregator));
            }

            return bridgeItemViewModels;
        }

        private List<IBridgeItemViewModel> GetLayouts()
        {
            // As with looks, an empty result from the gate is not cached, so the gate is asked
            // again on each request.
            if (_layouts.Any()) return _layouts;

            var layouts = _bridgeGate.GetLayoutInfos();

            foreach (LayoutInfo layout in layouts)
            {
                _layouts.Add(new BridgeLayoutViewModel(layout, _bridgeGate, _eventAggregator));
            }

            return _layouts;
        }

        public void ClearLayouts()
        {
            // Makes the next Layout request read the layout infos from the gate again; the other
            // caches are kept.
            _layouts.Clear();
        }
    }
}
