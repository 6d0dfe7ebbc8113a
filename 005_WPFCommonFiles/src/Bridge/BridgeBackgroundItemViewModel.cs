/*
 * Wraps one bridge background as a selectable, single-choice tile: the constructor copies the
 * background's file path and colour list, requests its thumbnail through the bridge gate, and
 * wires the apply command. The thumbnail comes back through a gate-wide event that every item
 * hears, so each item keeps only the result whose path matches its own. Applying publishes a
 * selection-changed event tagged with the Background option and this item's Id. The tooltip is
 * rebuilt on every read from the file name and the colour list.
 */
using InteropDependencies.Bridge;
using NeverTranslateNS;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using WPFCommonFiles.Converters;
using InteropDependencies.Thumbnail;

namespace WPFCommonFiles.Bridge
{
    [DebuggerDisplay("BridgeBackgroundItemViewModel Id: {Id}")]
    public class BridgeBackgroundItemViewModel : BindableBase, IBridgeItemViewModel
    {
        #region Constructor

        /// <summary>
        /// Gate used both to request the thumbnail and to apply or clear the project background.
        /// </summary>
        private readonly IBridgeGate _bridgeGate = null;
        private readonly IEventAggregator _eventAggregator = null;
        private readonly string _filePath = null;
        private readonly IEnumerable<(string, Color)> _colorNamesAndValues = null;

        public BridgeBackgroundItemViewModel(BridgeBackground bridgeBackground,
            IBridgeGate bridgeGate, IEventAggregator eventAggregator)
        {
            _bridgeGate = bridgeGate ?? throw new ArgumentNullException(nameof(bridgeGate));
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));

            _filePath = bridgeBackground.FilePath;
            _colorNamesAndValues = bridgeBackground.ColorNamesAndValues;

            Id = bridgeBackground.Id;

            // Backgrounds are single-choice, unlike effect items.
            IsMultiSelectable = false;

            // Runs before the command is created, so the thumbnail request goes out during
            // construction.
            LoadThumbnail();

            ApplyBridgeItemCommand = new DelegateCommand(SetBridgeProjectBackground);
        }

        /// <summary>
        /// Toggles the background. If this item is already selected, an empty path is sent to clear
        /// the background; otherwise its own file path is applied.
        /// </summary>
        private void SetBridgeProjectBackground()
        {
            _bridgeGate.SetBackground(IsSelected ? string.Empty : _filePath);
            _eventAggregator.GetEvent<BridgeSelectionChangedEvent>()
                .Publish(new BridgeSelectionChangedEventArgs(BridgeToolOption.Background, Id));
        }

        private void LoadThumbnail()
        {
            // Subscribing before the load request ensures a completion raised during the call is
            // still caught.
            _bridgeGate.BackgroundThumbnailLoaded += OnBackgroundThumbnailLoaded;
            _bridgeGate.LoadBackgroundThumbnail(_filePath);
        }

        /// <summary>
        /// The event is shared by every background item, so the result is matched by path, ignoring
        /// case. The handler unsubscribes only after its own thumbnail arrives and stays attached
        /// until then.
        /// </summary>
        private void OnBackgroundThumbnailLoaded(object sender, ThumbnailLoadedEventArgs e)
        {
            // Freezing makes the bitmap immutable and usable from any thread. This runs for every
            // event, including thumbnails meant for other items.
            e.Thumbnail.Freeze();
            if (string.Equals(e.FilePath, _filePath, StringComparison.OrdinalIgnoreCase))
            {
                _bridgeGate.BackgroundThumbnailLoaded -= OnBackgroundThumbnailLoaded;
                Thumbnail = e.Thumbnail;
            }
        }

        #endregion

        #region Properties

        public BitmapSource Thumbnail
        {
            get => _thumbnail;
            set => SetProperty(ref _thumbnail, value);
        }
        public bool IsEnabled
        {
            get => _isEnabled;
            set => SetProperty(ref _isEnabled, value);
        }
        public bool IsSelected
        {
            get => _isSelected;
            set => SetProperty(ref _isSelected, value);
        }

        public bool IsMultiSelectable { get; }

        public DelegateCommand ApplyBridgeItemCommand { get; }

        public string Id { get; }

        public string Tooltip
        {
            get
            {
                // The first line is the file name without folder or extension.
                string tooltip = $"{WPFElementsRes.Properties.Resources.IDS_Name_Colon}{Path.GetFileNameWithoutExtension(_filePath)}";
                if(_colorNamesAndValues != null)
                {
                    var converter = new PropertyNameToResourceConverter();
                    // Adds one line per colour. For a colour with R=255, G=128, B=0 the value
                    // reads "#FF8000"; the alpha channel is left out.
                    foreach(var (colorName, colorValue) in _colorNamesAndValues)
                    {
                        // Spaces are removed from the colour name before it is turned into a
                        // resource lookup key.
                        string propertyTextName = (string)converter.Convert(colorName.Replace(" ".NeverTranslate(), string.Empty), null, null, null);
                        tooltip += Environment.NewLine + propertyTextName
                            + ": ".NeverTranslate()
                            + $"#{colorValue.R:X2}{colorValue.G:X2}{colorValue.B:X2}".NeverTranslate();
                    }
                }
                return tooltip;
            }
        }

        private BitmapSource _thumbnail = null;
        private bool _isSelected = false;
        private bool _isEnabled = true;

        #endregion
    }
}
