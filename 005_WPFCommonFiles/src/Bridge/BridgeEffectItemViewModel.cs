/*
 * Represents one effect tile that can be switched on or off; it serves normal, screen and camera
 * effects, chosen by the tool option passed in. Its Id is the effect's model name, which is also
 * the name sent to the bridge gate when toggled. When the item is disabled, its tooltip shows an
 * unsupported-GPU message with a learn-more link, and it is rebuilt whenever IsEnabled changes.
 * Any number of these items may be selected at once.
 */
using InteropDependencies.Bridge;
using InteropDependencies.ExternalWebAccess;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using System;
using System.Diagnostics;
using WPFCommonFiles.Effects;
using WPFCommonFiles.UI;

namespace WPFCommonFiles.Bridge
{
    [DebuggerDisplay("BridgeEffectItemViewModel Id: {Id}")]
    public class BridgeEffectItemViewModel : BindableBase, IBridgeItemViewModel
    {
        #region Constructor

        private readonly IBridgeGate _bridgeGate = null;
        private readonly IEventAggregator _eventAggregator = null;
        private readonly IUrlLauncherGate _urlLauncherGate = null;
        private readonly string _effectName = null;
        /// <summary>
        /// Decides which gate toggle method is called and which option the selection event carries.
        /// </summary>
        private readonly BridgeToolOption _toolOption;

        public BridgeEffectItemViewModel(string effectName, string thumbnailPath, IBridgeGate bridgeGate, IEventAggregator eventAggregator,
            IUrlLauncherGate urlLauncherGate, BridgeToolOption toolOption)
        {
            // Empty or whitespace names and paths are rejected before any field is set.
            if (string.IsNullOrWhiteSpace(effectName))
            {
                throw new ArgumentException(null, nameof(effectName));
            }
            if (string.IsNullOrWhiteSpace(thumbnailPath))
            {
                throw new ArgumentException(null, nameof(thumbnailPath));
            }
            _effectName = effectName;
            _toolOption = toolOption;
            // new Uri throws UriFormatException if the path is not an absolute URI.
            ThumbnailUri = new Uri(thumbnailPath);
            _bridgeGate = bridgeGate ?? throw new ArgumentNullException(nameof(bridgeGate));
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
            _urlLauncherGate = urlLauncherGate ?? throw new ArgumentNullException(nameof(urlLauncherGate));

            IsMultiSelectable = true;
            ApplyBridgeItemCommand = new DelegateCommand(ToggleEffectOnBridgeMedia);
            // Must be created before RebuildTooltips, because the tooltip view model captures this
            // command; reversing the order would leave its help link with no command.
            OpenHelpCommand = new DelegateCommand<HelpTopics?>(VisitSupport);
            RebuildTooltips();
        }
        /// <summary>
        /// Builds a new tooltip view model instead of changing the old one, so the property change
        /// notifies bindings. The help link is shown only while the item is disabled.
        /// </summary>
        private void RebuildTooltips()
        {
            EffectContentToolTipVM = new TooltipPopupViewModel
            {
                ToolTip = ToolTip,
                ShowHelpLink = !IsEnabled,
                HelpLinkText = WPFElementsRes.Properties.Resources.IDS_LearnMore_Generic,
                OpenHelpCommand = OpenHelpCommand,
            };
        }

        public TooltipPopupViewModel EffectContentToolTipVM
        {
            get => _effectContentToolTipVM;
            private set => SetProperty(ref _effectContentToolTipVM, value);
        }

        /// <summary>
        /// Screen and camera options use their own gate calls. Any other option, including ones
        /// that are not effect options, falls through to the plain effect toggle and is reported as
        /// Effects.
        /// </summary>
        private void ToggleEffectOnBridgeMedia()
        {
            if (_toolOption == BridgeToolOption.ScreenEffects)
            {
                _bridgeGate.ToggleScreenEffect(_effectName);
                _eventAggregator.GetEvent<BridgeSelectionChangedEvent>()
                    .Publish(new BridgeSelectionChangedEventArgs(BridgeToolOption.ScreenEffects, Id));
            }
            else if (_toolOption == BridgeToolOption.CameraEffects)
            {
                _bridgeGate.ToggleCameraEffect(_effectName);
                _eventAggregator.GetEvent<BridgeSelectionChangedEvent>()
                    .Publish(new BridgeSelectionChangedEventArgs(BridgeToolOption.CameraEffects, Id));
            }
            else
            {
                _bridgeGate.ToggleEffect(_effectName);
                _eventAggregator.GetEvent<BridgeSelectionChangedEvent>()
                    .Publish(new BridgeSelectionChangedEventArgs(BridgeToolOption.Effects, Id));
            }
        }
        #endregion

        #region Properties
        public bool IsEnabled
        {
            get => _isEnabled;
            set
            {
                // Rebuilds the tooltip only when the value actually changes, because ToolTip and
                // ShowHelpLink both depend on it.
                if (SetProperty(ref _isEnabled, value))
                {
                    RebuildTooltips();
                };
            }
        }
        /// <summary>
        /// Shows the display name while enabled; otherwise it shows the GPU-unsupported message.
        /// </summary>
        public string ToolTip => IsEnabled ? Name : WPFElementsRes.Properties.Resources.IDS_Effect_GPU_Unsupported;

        public bool IsSelected
        {
            get => _isSelected;
            set => SetProperty(ref _isSelected, value);
        }

        public bool IsMultiSelectable { get; }
        public DelegateCommand<HelpTopics?> OpenHelpCommand { get; }
        public DelegateCommand ApplyBridgeItemCommand { get; }

        /// <summary>
        /// Opens the unsupported-GPU learn-more page whatever help topic is passed in.
        /// </summary>
        private void VisitSupport(HelpTopics? helpTopic)
        {
            _urlLauncherGate.LaunchUnsupportedGPULearnMore();
        }

        public Uri ThumbnailUri { get; }
        /// <summary>
        /// Resolved from the model name on every read.
        /// </summary>
        public string Name => EffectDisplayNameFinder.FromModelName(_effectName);

        /// <summary>
        /// The raw model name, as opposed to the display name in Name.
        /// </summary>
        public string Id => _effectName;

        private TooltipPopupViewModel _effectContentToolTipVM = null;
        private bool _isSelected = false;
        private bool _isEnabled = true;
        #endregion
    }
}
