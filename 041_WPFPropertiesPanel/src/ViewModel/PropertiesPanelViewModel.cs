/*
 * Keeps the properties panel's bindable state in step with the editing engine behind
 * IPropertiesPanel, in both directions. When the panel raises UpdateUI, UpdateUIHandler pulls
 * selection and update arguments and refreshes the timeline selection state and each section view
 * model. It then copies engine values into the basic transform properties with unit conversions
 * and recomputes which values can be reverted. Setters on those transform properties go the other
 * way: they convert the UI units back and send each change to the panel with a property setter
 * obtained for the Basic category. Revert commands ask the panel to restore values, and a project
 * reset event or Clear resets the tab selection and audio compression state.
 */
using System;
using System.Collections.Generic;
using Microsoft.CSharp.RuntimeBinder;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using WPFCommonFiles.Events;
using WPFCommonFiles.Canvas;
using InteropDependencies.PropertiesPanel;
using WPFCommonFiles.DataTypes;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFPropertiesPanel.Annotations;
using InteropDependencies.Project;
using WPFCommonFiles.EditAllAnimations;
using Theming.Colors;
using InteropDependencies;
using Prism;
using Prism.Events;
using WPFPropertiesPanel.SelectionLogic;
using WPFPropertiesPanel.Transitions;
using WPFPropertiesPanel.QuickProperties;
using WPFPropertiesPanel.PlaceholderMedia;
using InteropDependencies.Thumbnail;
using WPFCommonFiles.Interfaces;
using WPFPropertiesPanel.Presets;
using WPFPropertiesPanel.ViewModel.Behaviors;
using WPFPropertiesPanel.Quiz;
using WPFPropertiesPanel.RevMedia;
using WPFPropertiesPanel.ViewModel.AudioEffects;
using WPFCommonFiles.EditingState;
using WPFPropertiesPanel.CursorPath;
using SharedManagedTypes;
using WPFPropertiesPanel.Effects;
using WPFPropertiesPanel.DynamicCaption;
using WPFPropertiesPanel.Markers;
using BasicEventArgs = WPFCommonFiles.BasicEventArgs;
using PropertyType = InteropDependencies.PropertiesPanel.PropertyType;

namespace WPFPropertiesPanel.ViewModel
{
    /// <summary>
    /// Exposes one sub view model per panel section as read-only properties so the view can bind to
    /// them, while this class coordinates when each one is refreshed.
    /// </summary>
    public class PropertiesPanelViewModel : ViewModelBase, IPropertiesPanelViewModel, IControlCommandCombinerProvider
    {
        /// <summary>
        /// The engine-facing panel: it pushes state in through UpdateUI and ThumbnailLoaded and
        /// receives every change and revert call made by the setters and commands below.
        /// </summary>
        private readonly WPFCommonFiles.Interfaces.IPropertiesPanel _propertiesPanel;
        /// <summary>
        /// Supplies the setter object passed with each change or revert call; basic transform edits
        /// request the one for PropertyCategory.Basic, and reverts use GetRevertPropertySetter.
        /// </summary>
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;
        /// <summary>
        /// Receives the audio and cursor tab flags written in SelectedTabChangedEventHandler.
        /// </summary>
        private readonly IEditingStateSignaller _editingStateSignaller;
        public ISelectedTabManager SelectedTabManager { get; }
        public ITimelineSelectionState TimelineSelectionState { get; }
        public ITimelineLengthViewModel TimelineLengthViewModel { get; }
        public IHeaderTitleViewModel HeaderTitleViewModel { get; }
        public ICalloutSelectionStateViewModel CalloutSelectionStateViewModel { get; }
        /// <summary>
        /// Has a private setter but is only assigned in the constructor.
        /// </summary>
        public AnnotationViewModel AnnotationViewModel { get; private set; }
        public ITransitionsViewModel TransitionsViewModel { get; }
        public IMarkersViewModel MarkersViewModel { get; }
        public IEffectModifier EffectModifier { get; }
        /// <summary>
        /// Read only by the Scale setter, to choose between a crop scale change and a media scale
        /// change.
        /// </summary>
        private readonly ICanvasModeViewModel _canvasModeViewModel;
        public IEditAllAnimationsViewModel EditAllAnimationsViewModel { get; }
        public Theming.Colors.IThemeColorPaletteFactory ThemeColorPaletteFactory { get; }
        public IQuickPropertiesViewModel QuickPropertiesViewModel { get; }
        public IPlaceholderMediaPropertiesViewModel PlaceholderMediaPropertiesViewModel { get; }
        /// <summary>
        /// Returns the combiner passed to the constructor, which is what
        /// IControlCommandCombinerProvider asks for.
        /// </summary>
        public IControlCommandCombiner ControlCommandCombiner { get; }
        public IPropertiesPanelViewChanger PropertiesPanelViewChanger { get; }
        public IPresetableAnnotationViewModel PresetableAnnotationViewModel { get; }
        public IPresetableEffectViewModel PresetableEffectViewModel { get; }
        public IBehaviorsViewModel BehaviorsViewModel { get; }
        public ICalloutTextViewModel CalloutTextViewModel { get; }
        public IQuizInfoViewModel QuizInfoViewModel { get; }
        public RevMediaPropertiesViewModel RevMediaPropertiesViewModel { get; }
        public IAudioCompressionViewModel AudioCompressionViewModel { get; }
        public IAINoiseRemovalViewModel AINoiseRemovalViewModel { get; }
        public INoiseRemovalViewModel NoiseRemovalViewModel { get; }
        public IAudioEmphasizeViewModel AudioEmphasizeViewModel { get; }
        public ICursorSectionViewModel CursorSectionViewModel { get; }
        public IAudioPropertiesViewModel AudioPropertiesViewModel { get; }
        public IPropertiesPanelVisualEffectsViewModel PropertiesPanelVisualEffectsViewModel { get; }
        public IPropertiesPanelSourceEffectsViewModel PropertiesPanelSourceEffectsViewModel { get; }
        public IPropertiesPanelCursorEffectsViewModel PropertiesPanelCursorEffectsViewModel { get; }
        public IDynamicCaptionViewModel DynamicCaptionViewModel { get; }

        /// <summary>
        /// Every dependency is required, and a null argument throws ArgumentNullException. The
        /// checks run in declaration order, so the UpdateUI, ThumbnailLoaded and SelectedTabChanged
        /// handlers may already be attached when a later argument fails. The event aggregator is
        /// not stored; it is used only to subscribe to the reset event.
        /// </summary>
        public PropertiesPanelViewModel(
            WPFCommonFiles.Interfaces.IPropertiesPanel propertiesPanel,
            IControlCommandCombiner controlCommandCombiner,
            IEditAllAnimationsViewModel editAllAnimationsViewModel,
            ICalloutSelectionStateViewModel calloutSelectionStateViewModel,
            IThemeColorPaletteFactory themeColorPaletteFactory,
            IGetPropertySetterProvider getPropertySetterProvider,
            IHeaderTitleViewModel headerTitleViewModel,
            IEffectModifier effectsModifier,
            ITimelineSelectionState timelineSelectionState,
            ITimelineLengthViewModel timelineLengthViewModel,
            ITransitionsViewModel transitionsViewModel,
            IMarkersViewModel markersViewModel,
            IQuickPropertiesViewModel quickPropertiesViewModel,
            IPlaceholderMediaPropertiesViewModel placeholderMediaPropertiesViewModel,
            ISelectedTabManager selectedTabManager,
            IPropertiesPanelViewChanger propertiesPanelViewChanger,
            IPresetableAnnotationViewModel presetableAnnotationViewModel,
            IPresetableEffectViewModel presetableEffectViewModel,
            IBehaviorsViewModel behaviorsViewModel,
            ICalloutTextViewModel calloutTextViewModel,
            IQuizInfoViewModel quizInfoViewModel,
            RevMediaPropertiesViewModel revMediaPropertiesViewModel,
            IAudioCompressionViewModel audioCompressionViewModel,
            IAINoiseRemovalViewModel aiNoiseRemovalViewModel,
            INoiseRemovalViewModel noiseRemovalViewModel,
            IAudioEmphasizeViewModel audioEmphasizeViewModel,
            IEditingStateSignaller editingStateSignaller,
            AnnotationViewModel annotationViewModel,
            IEventAggregator eventAggregator,
            ICursorSectionViewModel cursorSectionViewModel,
            IAudioPropertiesViewModel audioPropertiesViewModel,
            IPropertiesPanelVisualEffectsViewModel propertiesPanelVisualEffectsViewModel,
            IPropertiesPanelSourceEffectsViewModel propertiesPanelSourceEffectsViewModel,
            ICanvasModeViewModel canvasModeViewModel,
            IPropertiesPanelCursorEffectsViewModel propertiesPanelCursorEffectsViewModel,
            IDynamicCaptionViewModel dynamicCaptionViewModel)
        {
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            // UpdateUIHandler is the only path in this class through which engine state reaches
            // the transform properties and the section view models.
            _propertiesPanel.UpdateUI += UpdateUIHandler;
            _propertiesPanel.ThumbnailLoaded +=ThumbnailLoadedHander;

            ControlCommandCombiner = controlCommandCombiner ?? throw new ArgumentNullException(nameof(controlCommandCombiner));
            HeaderTitleViewModel = headerTitleViewModel ?? throw new ArgumentNullException(nameof(headerTitleViewModel));
            CalloutSelectionStateViewModel = calloutSelectionStateViewModel ?? throw new ArgumentNullException(nameof(calloutSelectionStateViewModel));
            EditAllAnimationsViewModel = editAllAnimationsViewModel ?? throw new ArgumentNullException(nameof(editAllAnimationsViewModel));
            _getPropertySetterProvider = getPropertySetterProvider ?? throw new ArgumentNullException(nameof(getPropertySetterProvider));
            EffectModifier = effectsModifier ?? throw new ArgumentNullException(nameof(effectsModifier));
            ThemeColorPaletteFactory = themeColorPaletteFactory ?? throw new ArgumentNullException(nameof(themeColorPaletteFactory));
            TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            TimelineLengthViewModel = timelineLengthViewModel ?? throw new ArgumentNullException(nameof(timelineLengthViewModel));
            AnnotationViewModel = annotationViewModel ?? throw new ArgumentNullException(nameof(annotationViewModel));
            TransitionsViewModel = transitionsViewModel ?? throw new ArgumentNullException(nameof(transitionsViewModel));
            MarkersViewModel = markersViewModel ?? throw new ArgumentNullException(nameof(markersViewModel));
            QuickPropertiesViewModel = quickPropertiesViewModel ?? throw new ArgumentNullException(nameof(quickPropertiesViewModel));
            PlaceholderMediaPropertiesViewModel = placeholderMediaPropertiesViewModel ?? throw new ArgumentNullException(nameof(placeholderMediaPropertiesViewModel));
            SelectedTabManager = selectedTabManager ?? throw new ArgumentNullException(nameof(selectedTabManager));
            // Tab changes drive the audio and cursor editing flags; see
            // SelectedTabChangedEventHandler.
            SelectedTabManager.SelectedTabChanged += SelectedTabChangedEventHandler;
            PropertiesPanelViewChanger = propertiesPanelViewChanger ?? throw new ArgumentNullException(nameof(propertiesPanelViewChanger));
            PresetableAnnotationViewModel = presetableAnnotationViewModel ?? throw new ArgumentNullException(nameof(presetableAnnotationViewModel));
            PresetableEffectViewModel = presetableEffectViewModel ?? throw new ArgumentNullException(nameof(presetableEffectViewModel));
            BehaviorsViewModel = behaviorsViewModel ?? throw new ArgumentNullException(nameof(behaviorsViewModel));
            CalloutTextViewModel = calloutTextViewModel ?? throw new ArgumentNullException(nameof(calloutTextViewModel));
            QuizInfoViewModel = quizInfoViewModel ?? throw new ArgumentNullException(nameof(quizInfoViewModel));
            RevMediaPropertiesViewModel = revMediaPropertiesViewModel ?? throw new ArgumentNullException(nameof(revMediaPropertiesViewModel));
            AudioCompressionViewModel = audioCompressionViewModel ?? throw new ArgumentNullException(nameof(audioCompressionViewModel));
            AINoiseRemovalViewModel = aiNoiseRemovalViewModel ?? throw new ArgumentNullException(nameof(aiNoiseRemovalViewModel));
            NoiseRemovalViewModel = noiseRemovalViewModel ?? throw new ArgumentNullException(nameof(noiseRemovalViewModel));
            AudioEmphasizeViewModel = audioEmphasizeViewModel ?? throw new ArgumentNullException(nameof(audioEmphasizeViewModel));
            _editingStateSignaller = editingStateSignaller ?? throw new ArgumentNullException(nameof(editingStateSignaller));
            AudioPropertiesViewModel = audioPropertiesViewModel ?? throw new ArgumentNullException(nameof(audioPropertiesViewModel));
            if (eventAggregator == null)
            {
                throw new ArgumentNullException(nameof(eventAggregator));
            }

            // A project reset routes to Clear through OnResetToDefaultProjectState.
            eventAggregator.GetEvent<ResetToDefaultProjectStateEvent>().Subscribe(OnResetToDefaultProjectState);
            CursorSectionViewModel = cursorSectionViewModel ?? throw new ArgumentNullException(nameof(cursorSectionViewModel));
            PropertiesPanelVisualEffectsViewModel = propertiesPanelVisualEffectsViewModel ?? throw new ArgumentNullException(nameof(propertiesPanelVisualEffectsViewModel));
            PropertiesPanelSourceEffectsViewModel = propertiesPanelSourceEffectsViewModel ?? throw new ArgumentNullException(nameof(propertiesPanelSourceEffectsViewModel));
            PropertiesPanelCursorEffectsViewModel = propertiesPanelCursorEffectsViewModel ?? throw new ArgumentNullException(nameof(propertiesPanelCursorEffectsViewModel));
            DynamicCaptionViewModel = dynamicCaptionViewModel ?? throw new ArgumentNullException(nameof(dynamicCaptionViewModel));
            _canvasModeViewModel = canvasModeViewModel ?? throw new ArgumentNullException(nameof(canvasModeViewModel));
        }

        private bool _updatingUI;
        public bool UpdatingUI 
        {
            get { return _updatingUI; }
            set { SetProperty(ref _updatingUI, value); }
        }


        /// <summary>
        /// A bound visibility flag, overwritten from BaseArgs.VisualMediaSelected on each refresh
        /// that carries base arguments.
        /// </summary>
        private bool _showVisualMediaProperties;
        public bool ShowVisualMediaProperties
        {
            get { return _showVisualMediaProperties; }
            set { SetProperty(ref _showVisualMediaProperties, value); }
        }

        /// <summary>
        /// Each flag is recomputed on every change by comparing the new index with its tab's enum
        /// value. For example, leaving the Audio tab for the Cursor tab clears IsAudioEditing and
        /// sets IsCursorTabShowing, and moving to any other tab clears both.
        /// </summary>
        public void SelectedTabChangedEventHandler(object sender, SelectedTabChangedEventArgs e)
        {
            _editingStateSignaller.IsAudioEditing = e.SelectedTabIndex == (int)PropertiesPanelTabViews.Audio;
            _editingStateSignaller.IsCursorTabShowing = e.SelectedTabIndex == (int)PropertiesPanelTabViews.Cursor;
        }

        /// <summary>
        /// Steps run in a fixed order: selection state and basic properties first, then each
        /// section's refresh, then the property dictionaries and revertable flags. The tab choice,
        /// panel opening and cursor section come last, after every other section has been
        /// refreshed.
        /// </summary>
        private void UpdateUIHandler(object sender, EventArgs e)
        {
            // Selection args are optional; when they are null, the timeline selection properties
            // keep their previous values.
            var selectionArgs = _propertiesPanel.GetSelectionArgs();
            if (selectionArgs != null)
            {
                TimelineSelectionState.UpdateSelectionProperties(selectionArgs);
            }

            var args = _propertiesPanel.GetUpdateUIArgs();

            // UpdateBasicProperties must run before UpdateRevertableProperties further down,
            // because ScaleRevertable is derived from the media width and height flags that it
            // sets. Without base args, Width, Height and those flags keep their last values.
            if (args.BaseArgs != null)
            {
                UpdateBasicProperties(args.BaseArgs);
                TimelineSelectionState.UpdateMediaSelectionProperties(args.BaseArgs);
            }
            
            // Behavior and effect selection state is only refreshed when the engine sends effect
            // selection args.
            if (args.EffectSelectionArgs != null)
            {
                TimelineSelectionState.UpdateBehaviorSelectionProperties(args.EffectSelectionArgs);
                TimelineSelectionState.UpdateEffectSelectionProperties(args.EffectSelectionArgs);
            }

            // These sections are refreshed without arguments, so each takes its state from its own
            // sources rather than from args.
            AnnotationViewModel.UpdateUI();

            PlaceholderMediaPropertiesViewModel.UpdateUI();
            RevMediaPropertiesViewModel.UpdateUI();
            AudioPropertiesViewModel.UpdateUI();

            QuickPropertiesViewModel.UpdateUI();
            TransitionsViewModel.UpdateUI();
            QuizInfoViewModel.UpdateUI();
            MarkersViewModel.UpdateUI();
            EditAllAnimationsViewModel.UpdateUI();
            DynamicCaptionViewModel.UpdateUI();

            // These two sections take the whole argument object instead.
            PropertiesPanelVisualEffectsViewModel.UpdateUI(args);
            PropertiesPanelCursorEffectsViewModel.UpdateUI(args);

            // The behavior and source effect sections are first populated and then given their
            // property values, and the bypass flags of the four audio effects are re-read. All of
            // this happens only when effect selection args are present.
            if (args.EffectSelectionArgs != null)
            {
                BehaviorsViewModel.PopulateBehaviorSections(args.EffectSelectionArgs.BehaviorListArgs);
                BehaviorsViewModel.UpdateBehaviorProperties(args.EffectSelectionArgs.BehaviorListArgs);
                PropertiesPanelSourceEffectsViewModel.UpdateSourceEffects(args.EffectSelectionArgs.SourceEffects);
                PropertiesPanelSourceEffectsViewModel.UpdateSourceEffectProperties(args.EffectSelectionArgs.SourceEffects);
                UpdateBypassableEffects();
            }

            // On every refresh, the AI noise removal expander follows ShouldCollapseEffect and the
            // compression preset is re-evaluated, whichever args are present.
            AINoiseRemovalViewModel.UpdatePropertiesExpander(args.ShouldCollapseEffect);
            AudioCompressionViewModel.UpdateVariationPreset();
            // Each dictionary holds only the properties the engine sent. Keys with no matching
            // case are ignored, and the other values are routed either to this view model or to
            // the audio effect sections.
            UpdateDoubleProperties(args.DoubleProperties);
            UpdateStringProperties(args.StringProperties);
            UpdateIntProperties(args.IntProperties);
            UpdateRevertableProperties(args.RevertableProperties);
            // The visible tab is chosen after all sections have been refreshed.
            SelectedTabManager.SetSelectedTab();

            // Whether the panel opens is decided from the full args once all other state is
            // current.
            PropertiesPanelViewChanger.OpenPropertiesPanelOnSelectionChange(args);

            CursorSectionViewModel.UpdateUI(args);
        }

        /// <summary>
        /// Asks each audio effect's bypass view model to re-read its state; UpdateUIHandler calls
        /// this only when effect selection args arrive.
        /// </summary>
        private void UpdateBypassableEffects()
        {
            AudioCompressionViewModel.BypassableEffectViewModel.UpdateIsBypassed();
            AINoiseRemovalViewModel.BypassableEffectViewModel.UpdateIsBypassed();
            NoiseRemovalViewModel.BypassableEffectViewModel.UpdateIsBypassed();
            AudioEmphasizeViewModel.BypassableEffectViewModel.UpdateIsBypassed();
        }

        /// <summary>
        /// Freeze is called before the thumbnail is handed on; for a WPF Freezable, that makes it
        /// read-only and usable from other threads. Only thumbnails requested under the quick
        /// properties source string are forwarded, and any other thumbnail is frozen and then
        /// dropped here.
        /// </summary>
        private void ThumbnailLoadedHander(object sender, ThumbnailLoadedEventArgs args)
        {
            args.Thumbnail.Freeze();

            if (args.RequestSource == "QuickProperties_VisualPropertyThumbnail")
            {
                QuickPropertiesViewModel.ThumbnailLoaded(args);
            }
        }

        /// <summary>
        /// A flag is true when its PropertyType appears in the list. For example, a list holding
        /// only Opacity and RotationZ sets OpacityRevertable and RotationZRevertable, clears the
        /// other list-driven flags, and makes BasicRevertable true.
        /// </summary>
        private void UpdateRevertableProperties(List<PropertyType> revertableProperties)
        {
            // Scale revertability comes from the media size flags set in UpdateBasicProperties,
            // not from the list, so it reflects the last base args received.
            ScaleRevertable = MediaHeightRevertable || MediaWidthRevertable;
            OpacityRevertable = revertableProperties.Contains(PropertyType.Opacity);
            PositionXRevertable = revertableProperties.Contains(PropertyType.TranslationX);
            PositionYRevertable = revertableProperties.Contains(PropertyType.TranslationY);
            PositionZRevertable = revertableProperties.Contains(PropertyType.TranslationZ);
            RotationXRevertable = revertableProperties.Contains(PropertyType.RotationX);
            RotationYRevertable = revertableProperties.Contains(PropertyType.RotationY);
            RotationZRevertable = revertableProperties.Contains(PropertyType.RotationZ);
            ShearRevertable = revertableProperties.Contains(PropertyType.Shear);

            // BasicRevertable is true when any one of the nine flags is true; the media width and
            // height flags only count through ScaleRevertable.
            BasicRevertable = ScaleRevertable || OpacityRevertable || ShearRevertable || PositionXRevertable || PositionYRevertable || PositionZRevertable || RotationXRevertable || RotationYRevertable || RotationZRevertable;

            // The same list goes to each audio effect section so that each can set its own revert
            // flags.
            AudioCompressionViewModel.UpdateRevertableProperties(revertableProperties);
            NoiseRemovalViewModel.UpdateRevertableProperties(revertableProperties);
            AINoiseRemovalViewModel.UpdateRevertableProperties(revertableProperties);
            AudioEmphasizeViewModel.UpdateRevertableProperties(revertableProperties);
        }
        
        /// <summary>
        /// Only EmphasizeRampPosition is handled, and its int is copied unchanged.
        /// </summary>
        private void UpdateIntProperties(Dictionary<PropertyType, int> intProps)
        {
            foreach (var param in intProps)
            {
                switch (param.Key)
                {
                    case PropertyType.EmphasizeRampPosition:
                        AudioEmphasizeViewModel.CurrentRampValue = param.Value;
                        break;
                }
            }
        }

        /// <summary>
        /// Only the noise training type is handled, and it is forwarded as the raw string.
        /// </summary>
        private void UpdateStringProperties(Dictionary<PropertyType, string> stringProps)
        {
            foreach (var param in stringProps)
            {
                switch (param.Key)
                {
                    case PropertyType.NoiseSupressionTrainingType:
                        NoiseRemovalViewModel.UpdateNoiseTrainingType(param.Value);
                        break;
                }
            }
        }

        /// <summary>
        /// Engine units are converted to the units shown in the panel before assignment. Fractions
        /// become percentages, so ScaleX 1.25 gives 125 and Opacity 0.5 gives 50, and rotations go
        /// from radians to degrees, so π/2 gives 90. Translation, shear, the noise reduction values
        /// and the ramp times are copied unchanged.
        /// </summary>
        private void UpdateDoubleProperties(Dictionary<PropertyType, double> doubleProps)
        {
            foreach (var param in doubleProps)
            {
                switch (param.Key)
                {
                    case PropertyType.ScaleX:
                        // The ScaleX and ScaleY setters only raise change notifications, so these
                        // lines send nothing back to the engine.
                        ScaleX = param.Value * 100;
                        break;
                    case PropertyType.ScaleY:
                        ScaleY = param.Value * 100;
                        break;
                    // Assigning Opacity, Position, Rotation or Shear goes through their setters,
                    // which send the value back to the panel unless it equals the stored value.
                    // The setters reverse these conversions, so Opacity 50 goes back as 0.5.
                    case PropertyType.Opacity:
                        Opacity = param.Value * 100;
                        break;
                    case PropertyType.TranslationX:
                        PositionX = param.Value;
                        break;
                    case PropertyType.TranslationY:
                        PositionY = param.Value;
                        break;
                    case PropertyType.TranslationZ:
                        PositionZ = param.Value;
                        break;
                    case PropertyType.RotationX:
                        RotationX = param.Value / Math.PI * 180;
                        break;
                    case PropertyType.RotationY:
                        RotationY = param.Value / Math.PI * 180;
                        break;
                    case PropertyType.RotationZ:
                        RotationZ = param.Value / Math.PI * 180;
                        break;
                    case PropertyType.Shear:
                        Shear = param.Value;
                        break;
                    case PropertyType.AINoiseRemovalAmount:
                        AINoiseRemovalViewModel.Amount = param.Value * 100;
                        break;
                    case PropertyType.NoiseReductionAmount:
                        NoiseRemovalViewModel.Amount = param.Value;
                        break;
                    case PropertyType.NoiseReductionSensitivity:
                        NoiseRemovalViewModel.Sensitivity = param.Value;
                        break;
                    // The int cast truncates compression ratio, threshold and gain toward zero, so
                    // 2.9 becomes 2 and -3.7 becomes -3.
                    case PropertyType.WinCompressionRatio:
                        AudioCompressionViewModel.Ratio = (int)param.Value;
                        break;
                    case PropertyType.WinCompressionThreshold:
                        AudioCompressionViewModel.Threshold = (int)param.Value;
                        break;
                    case PropertyType.WinCompressionGain:
                        AudioCompressionViewModel.Gain = (int)param.Value;
                        break;
                    case PropertyType.EmphasizeAmount:
                        AudioEmphasizeViewModel.EmphasizeAmount = param.Value * 100;
                        break;
                    case PropertyType.EmphasizeRampIn:
                        AudioEmphasizeViewModel.RampInTime = param.Value;
                        break;
                    case PropertyType.EmphasizeRampOut:
                        AudioEmphasizeViewModel.RampOutTime = param.Value;
                        break;
                }
            }
        }

        /// <summary>
        /// The new-empty-project flag is ignored; every reset clears the same state.
        /// </summary>
        private void OnResetToDefaultProjectState(bool isNewEmptyProject)
        {
            Clear();
        }

        /// <summary>
        /// Resets the manually selected tab and the audio compression state. It runs on a project
        /// reset event and can also be called directly through the public interface.
        /// </summary>
        public void Clear()
        {
           ClearManuallySelectedViewState();
           AudioCompressionViewModel.Clear();
        }

        private void ClearManuallySelectedViewState()
        {
            SelectedTabManager?.ResetManuallySelectedTab();
        }

        /// <summary>
        /// When this is true, changing Width or Height through their setters scales the other side
        /// by the same factor.
        /// </summary>
        private bool _keepAspectRatio;

        public bool KeepAspectRatio
        {
            get => _keepAspectRatio;
            set => SetProperty(ref _keepAspectRatio, value);
        }

        private double _height;
        public double Height
        {
            get { return _height; }
            set
            {
                // The factor is taken before the new value is stored, and an old height of 0 gives
                // a factor of 1. For example, with KeepAspectRatio on, width 200 and height 100,
                // setting Height to 150 gives 1.5, so width becomes 300 and ChangeMediaSize(300,
                // 150) is sent. Width is written to its backing field, so its setter does not run
                // again; only a notification is raised.
                double aspectRatioMultiplier = _height != 0 ? value / _height : 1;
                if (SetProperty(ref _height, value))
                {
                    _width = _keepAspectRatio ? _width * aspectRatioMultiplier : _width;
                    _propertiesPanel.ChangeMediaSize(_width, _height);
                    OnPropertyChanged(nameof(Width));
                }
            }
        }

        private double _width;
        public double Width
        {
            get { return _width; }
            set
            {
                // This mirrors Height: the factor is new width over old width (1 when the old
                // width is 0), and it is applied to the height when KeepAspectRatio is on before
                // both sizes go to the panel.
                double aspectRatioMultiplier = _width != 0 ? value / _width : 1;
                if (SetProperty(ref _width, value))
                {
                    _height = _keepAspectRatio ? _height * aspectRatioMultiplier : _height;
                    _propertiesPanel.ChangeMediaSize(_width, _height);
                    OnPropertyChanged(nameof(Height));
                }
            }
        }

        /// <summary>
        /// ScaleX and ScaleY hold percentages from the engine and are never sent back; changing
        /// either one refreshes the derived Scale.
        /// </summary>
        private double _ScaleX;
        public double ScaleX
        {
            get { return _ScaleX; }
            set
            {
                if (SetProperty(ref _ScaleX, value))
                {
                    OnPropertyChanged(nameof(Scale));
                }
            }
        }

        private double _ScaleY;
        public double ScaleY
        {
            get { return _ScaleY; }
            set
            {
                if (SetProperty(ref _ScaleY, value))
                {
                    OnPropertyChanged(nameof(Scale));
                }
            }
        }

        /// <summary>
        /// Shows the larger magnitude of the two axes, so ScaleX -120 and ScaleY 80 display 120.
        /// The setter stores nothing: it forwards the value to the panel, and the displayed value
        /// follows ScaleX and ScaleY.
        /// </summary>
        public double Scale
        {
            get => double.Max(double.Abs(ScaleX), double.Abs(ScaleY));
            set
            {
                // When the panel is not ready, the value is dropped.
                if (_propertiesPanel.IsReady)
                {
                    if (_canvasModeViewModel.CropEnabled)
                    {
                        // In crop mode the percentage is converted to a fraction for
                        // ChangeCropScale, so 150 becomes 1.5; otherwise the percentage goes
                        // unchanged to ChangeScale.
                        _propertiesPanel.ChangeCropScale(value / 100, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Basic));
                    }
                    else
                    {
                        _propertiesPanel.ChangeScale(value, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Basic));
                    }
                }
                // Raised on every set, even when nothing changed, so a binding re-reads the value
                // derived from ScaleX and ScaleY.
                OnPropertyChanged(nameof(Scale));
            }
        }

        private double _Opacity;
        /// <summary>
        /// Stored as a percentage. The getter rounds for display, so 49.6 shows 50, while the
        /// equality check in the setter compares unrounded values.
        /// </summary>
        public double Opacity
        {
            get {
                return Math.Round(_Opacity);
            }
            set
            {
                if (_Opacity == value)
                {
                    // Prevent unnecessary updates
                    return;
                }

                _Opacity = value;

                // The local value changes even when the panel is not ready; only the engine call
                // is skipped, and when it is made, 50 is sent as 0.5.
                if (_propertiesPanel.IsReady)
                {
                    _propertiesPanel.ChangeDoublePropertyValue(PropertyType.Opacity, value / 100, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Basic));
                }
                OnPropertyChanged(nameof(Opacity));
            }
        }

        private double _shear;
        /// <summary>
        /// Sent to the panel unconverted, and only when SetProperty reports a change.
        /// </summary>
        public double Shear
        {
            get { return _shear; }
            set
            {
                if (SetProperty(ref _shear, value))
                {
                    _propertiesPanel.ChangeDoublePropertyValue(PropertyType.Shear, value, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Basic));
                }
            }
        }

        private bool _shearRevertable;
        public bool ShearRevertable
        {
            get { return _shearRevertable; }
            set { SetProperty(ref _shearRevertable, value); }
        }

        private ICommand? _revertShearCommand;
        /// <summary>
        /// Created on first access and then cached; as with every revert command here, CanExecute
        /// always returns true.
        /// </summary>
        public ICommand RevertShearCommand => _revertShearCommand ??= new RelayCommand(() =>
        {
            _propertiesPanel.RevertPropertyValue(PropertyType.Shear, _getPropertySetterProvider.GetRevertPropertySetter());
        }, () => true);

        private double _PositionX;
        /// <summary>
        /// Translation is passed through without unit conversion, and the engine call is made
        /// without an IsReady check.
        /// </summary>
        public double PositionX
        {
            get { return _PositionX; }
            set {
                if (_PositionX == value)
                {
                    // Prevent unnecessary updates
                    return;
                }
                _PositionX = value;
                _propertiesPanel.ChangeDoublePropertyValue(PropertyType.TranslationX, value, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Basic));
                OnPropertyChanged(nameof(PositionX));
            }
        }

        private double _PositionY;
        public double PositionY
        {
            get { return _PositionY; }
            set
            {
                if (_PositionY == value)
                {
                    // Prevent unnecessary updates
                    return;
                }
                _PositionY = value;
                _propertiesPanel.ChangeDoublePropertyValue(PropertyType.TranslationY, value, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Basic));
                OnPropertyChanged(nameof(PositionY));
            }
        }

        private double _PositionZ;
        public double PositionZ
        {
            get { return _PositionZ; }
            set
            {
                if (_PositionZ == value)
                {
                    // Prevent unnecessary updates
                    return;
                }
                _PositionZ = value;
                _propertiesPanel.ChangeDoublePropertyValue(PropertyType.TranslationZ, value, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Basic));
                OnPropertyChanged(nameof(PositionZ));
            }
        }

        private double _RotationX;
        /// <summary>
        /// Shown in degrees and sent in radians, so 90 becomes π/2, matching the radians-to-degrees
        /// conversion in UpdateDoubleProperties.
        /// </summary>
        public double RotationX
        {
            get { return _RotationX; }
            set {
                if (_RotationX == value)
                {
                    // Prevent unnecessary updates
                    return;
                }
                _RotationX = value;
                _propertiesPanel.ChangeDoublePropertyValue(PropertyType.RotationX, value * Math.PI / 180, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Basic));
                OnPropertyChanged(nameof(RotationX));
            }

        }

        private double _RotationY;
        /// <summary>
        /// Same conversion and equality guard as RotationX, for the Y axis.
        /// </summary>
        public double RotationY
        {
            get { return _RotationY; }
            set
            {
                if (_RotationY == value)
                {
                    // Prevent unnecessary updates
                    return;
                }
                _RotationY = value;
                _propertiesPanel.ChangeDoublePropertyValue(PropertyType.RotationY, value * Math.PI / 180, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Basic));
                OnPropertyChanged(nameof(RotationY));
            }
        }

        private double _RotationZ;
        /// <summary>
        /// Same conversion and equality guard as RotationX, for the Z axis.
        /// </summary>
        public double RotationZ
        {
            get { return _RotationZ; }
            set
            {
                if (_RotationZ == value)
                {
                    // Prevent unnecessary updates
                    return;
                }
                _RotationZ = value;
                _propertiesPanel.ChangeDoublePropertyValue(PropertyType.RotationZ, value * Math.PI / 180, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Basic));
                OnPropertyChanged(nameof(RotationZ));
            }
        }

        // Indicates whether the ui element(s) for the corresponding properties have a revertable changes
        private bool _ScaleRevertable;
        public bool ScaleRevertable
        {
            get { return _ScaleRevertable; }
            set { SetProperty(ref _ScaleRevertable, value); }
        }

        private bool _OpacityRevertable;
        public bool OpacityRevertable
        {
            get { return _OpacityRevertable; }
            set { SetProperty(ref _OpacityRevertable, value); }
        }

        private bool _PositionXRevertable;
        public bool PositionXRevertable
        {
            get { return _PositionXRevertable; }
            set { SetProperty(ref _PositionXRevertable, value); }
        }

        private bool _PositionYRevertable;
        public bool PositionYRevertable
        {
            get { return _PositionYRevertable; }
            set { SetProperty(ref _PositionYRevertable, value); }
        }

        private bool _PositionZRevertable;
        public bool PositionZRevertable
        {
            get { return _PositionZRevertable; }
            set { SetProperty(ref _PositionZRevertable, value); }
        }

        private bool _RotationXRevertable;
        public bool RotationXRevertable
        {
            get { return _RotationXRevertable; }
            set { SetProperty(ref _RotationXRevertable, value); }
        }

        private bool _RotationYRevertable;
        public bool RotationYRevertable
        {
            get { return _RotationYRevertable; }
            set { SetProperty(ref _RotationYRevertable, value); }
        }

        private bool _RotationZRevertable;
        public bool RotationZRevertable
        {
            get { return _RotationZRevertable; }
            set { SetProperty(ref _RotationZRevertable, value); }
        }

        private bool _BasicRevertable;
        public bool BasicRevertable
        {
            get { return _BasicRevertable; }
            set { SetProperty(ref _BasicRevertable, value); }
        }

        /// <summary>
        /// Copied from the base args on each refresh; together with MediaWidthRevertable, it
        /// decides ScaleRevertable.
        /// </summary>
        private bool _MediaHeightRevertable;
        public bool MediaHeightRevertable
        {
            get { return _MediaHeightRevertable; }
            set { SetProperty(ref _MediaHeightRevertable, value); }
        }

        private bool _MediaWidthRevertable;
        public bool MediaWidthRevertable
        {
            get { return _MediaWidthRevertable; }
            set { SetProperty(ref _MediaWidthRevertable, value); }
        }

        private ICommand _RevertBasicCommand;
        /// <summary>
        /// Reverts the whole basic list, including camera and background properties that have no
        /// revert flag here, and then restores the media size.
        /// </summary>
        public ICommand RevertBasicCommand => _RevertBasicCommand ?? (_RevertBasicCommand = new RelayCommand(
        () =>
        {
            RevertPropertyValuesAndSize(BasicPropertyTypes());
        }, () => true));

        /// <summary>
        /// Builds a new list on each call, so no caller shares or alters another's list.
        /// </summary>
        private List<PropertyType> BasicPropertyTypes()
        {
            return new List<PropertyType>() { PropertyType.Opacity, PropertyType.ScaleX, PropertyType.ScaleY, PropertyType.TranslationX, PropertyType.TranslationY,
                                              PropertyType.TranslationZ, PropertyType.RotationX, PropertyType.RotationY, PropertyType.RotationZ, PropertyType.Shear,
                                              PropertyType.CameraScaleX, PropertyType.CameraScaleY, PropertyType.CameraTranslationX, PropertyType.CameraTranslationY,
                                              PropertyType.BackgroundColor, PropertyType.BackgroundOpacity };
        }

        private ICommand _RevertScaleCommand;
        /// <summary>
        /// Reverts ScaleX and ScaleY and, like the basic revert, restores the media size as well.
        /// </summary>
        public ICommand RevertScaleCommand => _RevertScaleCommand ??= new RelayCommand(() =>
        {
            RevertPropertyValuesAndSize(ScalePropertyComponents());
        }, () => true);

        /// <summary>
        /// Values are reverted before the media size. Both calls go straight to the panel, and no
        /// property here is updated by them.
        /// </summary>
        private void RevertPropertyValuesAndSize(List<PropertyType> properties)
        {
            _propertiesPanel.RevertPropertyValues(properties, _getPropertySetterProvider.GetRevertPropertySetter());
            _propertiesPanel.RevertMediaSize();
        }

        private List<PropertyType> ScalePropertyComponents()
        {
            return new List<PropertyType>() { PropertyType.ScaleX, PropertyType.ScaleY };
        }

        private ICommand _RevertOpacityCommand;
        /// <summary>
        /// Single-property reverts like this one leave the media size untouched.
        /// </summary>
        public ICommand RevertOpacityCommand => _RevertOpacityCommand ??= new RelayCommand(() =>
        {
            _propertiesPanel.RevertPropertyValue(PropertyType.Opacity, _getPropertySetterProvider.GetRevertPropertySetter());
        }, () => true);

        private ICommand _RevertRotationXCommand;
        public ICommand RevertRotationXCommand => _RevertRotationXCommand ??= new RelayCommand(() =>
        {
            _propertiesPanel.RevertPropertyValue(PropertyType.RotationX, _getPropertySetterProvider.GetRevertPropertySetter());
        }, () => true);

        private ICommand _RevertRotationYCommand;
        public ICommand RevertRotationYCommand => _RevertRotationYCommand ??= new RelayCommand(() =>
        {
            _propertiesPanel.RevertPropertyValue(PropertyType.RotationY, _getPropertySetterProvider.GetRevertPropertySetter());
        }, () => true);

        private ICommand _RevertRotationZCommand;
        public ICommand RevertRotationZCommand => _RevertRotationZCommand ??= new RelayCommand(() =>
        {
            _propertiesPanel.RevertPropertyValue(PropertyType.RotationZ, _getPropertySetterProvider.GetRevertPropertySetter());
        }, () => true);

        private ICommand _RevertPosXCommand;
        public ICommand RevertPosXCommand => _RevertPosXCommand ??= new RelayCommand(() =>
        {
            _propertiesPanel.RevertPropertyValue(PropertyType.TranslationX, _getPropertySetterProvider.GetRevertPropertySetter());
        }, () => true);

        private ICommand _RevertPosYCommand;
        public ICommand RevertPosYCommand => _RevertPosYCommand ??= new RelayCommand(() =>
        {
            _propertiesPanel.RevertPropertyValue(PropertyType.TranslationY, _getPropertySetterProvider.GetRevertPropertySetter());
        }, () => true);

        private ICommand _RevertPosZCommand;
        public ICommand RevertPosZCommand => _RevertPosZCommand ??= new RelayCommand(() =>
        {
            _propertiesPanel.RevertPropertyValue(PropertyType.TranslationZ, _getPropertySetterProvider.GetRevertPropertySetter());
        }, () => true);

        private void UpdateBasicProperties(BasicEventArgs args)
        {
           // The header title receives the full args together with the multiselect flag.
           HeaderTitleViewModel.UpdateHeaderTitle(args, args.Multiselect);

           // The engine size is stored in the backing fields directly, so KeepAspectRatio does not
           // rescale it and no ChangeMediaSize is sent back to the engine.
           _width = args.Width;
           _height = args.Height;
           OnPropertyChanged(nameof(Width));
           OnPropertyChanged(nameof(Height));
           // These flags feed ScaleRevertable when UpdateRevertableProperties runs later in the
           // same refresh.
           MediaWidthRevertable = args.MediaWidthRevertable;
           MediaHeightRevertable = args.MediaHeightRevertable;

           // Every refresh that carries base args overwrites this flag, including with false.
           ShowVisualMediaProperties = args.VisualMediaSelected;

           // Every base update also pushes the timeline length into its own view model.
           TimelineLengthViewModel.TimelineLength = args.TimelineLength;
        }
    }
}
