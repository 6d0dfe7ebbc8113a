/*
 * Turns the engine's quick property models into two families of view models: panel view models and
 * editor view models. Both factories pick the kind of view model by matching the model's concrete
 * type. The gates, command combiner, palette factory, analytics tracker and path helper are
 * injected once and handed to the view models that need them. A model of any other type throws
 * ArgumentOutOfRangeException. Each panel view model gets its position in the input list. Each
 * editor view model gets its own copy of the linked objects and theme resource views built from
 * shared label tables.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using InteropDependencies.Project;
using InteropDependencies.QuickProperties;
using Theming;
using Theming.Colors;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.QuickProperties;
using WPFCommonFiles.Theming;
using WPFSharedFiles.Paths;
using IPropertiesPanel = WPFCommonFiles.Interfaces.IPropertiesPanel;
using IQuickProperties = WPFCommonFiles.Interfaces.IQuickProperties;

namespace WPFPropertiesPanel.QuickProperties
{
    /// <summary>
    /// Creates the panel and editor view models of the quick properties the engine reports, one
    /// kind for each kind of property.
    /// </summary>
    public class QuickPropertyViewModelCreator : IQuickPropertyViewModelCreator
    {
        private readonly IQuickProperties _quickPropertiesGate;
        private readonly IPropertiesPanel _propertiesGate;
        private readonly IControlCommandCombiner _controlCommandCombiner;
        private readonly IThemeColorPaletteFactory _themeColorPaletteFactory;
        private readonly IEditingAnalyticsEventTracker _editingAnalyticsEventTracker;
        private readonly IPathHelper _pathHelper;

        /// <summary>
        /// All six dependencies are required; any null throws ArgumentNullException.
        /// </summary>
        public QuickPropertyViewModelCreator(
            IQuickProperties quickPropertiesGate,
            IPropertiesPanel propertiesGate,
            IControlCommandCombiner controlCommandCombiner,
            IThemeColorPaletteFactory themeColorPaletteFactory,
            IEditingAnalyticsEventTracker editingAnalyticsEventTracker,
            IPathHelper pathHelper)
        {
            _quickPropertiesGate = quickPropertiesGate ?? throw new ArgumentNullException(nameof(quickPropertiesGate));
            _propertiesGate = propertiesGate ?? throw new ArgumentNullException(nameof(propertiesGate));
            _controlCommandCombiner = controlCommandCombiner ?? throw new ArgumentNullException(nameof(controlCommandCombiner));
            _themeColorPaletteFactory = themeColorPaletteFactory ?? throw new ArgumentNullException(nameof(themeColorPaletteFactory));
            _editingAnalyticsEventTracker = editingAnalyticsEventTracker ?? throw new ArgumentNullException(nameof(editingAnalyticsEventTracker));
            _pathHelper = pathHelper ?? throw new ArgumentNullException(nameof(pathHelper));
        }

        /// <summary>
        /// Each view model's Index is its property's position in the list, which the gate takes
        /// back with every change.
        /// </summary>
        public IEnumerable<BaseQuickPropertyViewModel> CreatePropertiesPanelViewModels(IEnumerable<BaseQuickProperty> quickProperties)
        {
            // Select uses its indexed overload because CreatePropertiesPanelViewModel takes the
            // position as its second argument, so the third property gets index 2. ToList creates
            // every view model at once, so an unsupported type throws here rather than later
            // during enumeration.
            return quickProperties.Select(CreatePropertiesPanelViewModel).ToList();
        }

        public IEnumerable<IQuickPropertyEditorQuickProperty> CreateEditorViewModels(IList<BaseQuickProperty> quickProperties)
        {
            // Each editor view model takes the linked objects stored on its own property.
            return quickProperties.Select(quickProperty => CreateEditorViewModel(quickProperty, quickProperty.LinkedObjects)).ToList();
        }

        public IQuickPropertyEditorQuickProperty CreateEditorViewModel(BaseQuickProperty quickProperty, IEnumerable<QuickPropertyLinkedObject> linkedObjects)
        {
            var name = quickProperty.Label;
            // The linked objects are copied into a new collection, so editor changes to the list
            // do not change the sequence passed in; a null sequence throws ArgumentNullException.
            var linked = new ObservableCollection<QuickPropertyLinkedObject>(linkedObjects);
            // The same colour label table serves the text font colour, the callout fill and
            // outline, and the arrow outline.
            var colorLabels = ThemeTagToUserLabelProvider.ThemeColorResourceTagToUserLabels;

            switch (quickProperty)
            {
                // Text gets two theme resource views, one for font colour and one for font family,
                // both reading the same ThemeMappings.
                case QuickPropertiesTextProperty text:
                    return new QuickPropertyEditorTextViewModel(name, linked, QuickPropertyType.TextProperty, text.Text, text.AdvancedTextProperties.Color,
                        new QuickPropertyEditorThemeResourcesViewModel(colorLabels, QuickPropertyEditorThemeMappings.FontColor, text.ThemeMappings),
                        new QuickPropertyEditorThemeResourcesViewModel(ThemeTagToUserLabelProvider.ThemeFontResourceTagToUserLabels, QuickPropertyEditorThemeMappings.FontFamily, text.ThemeMappings));
                case QuickPropertiesCalloutProperty callout:
                    return new QuickPropertyEditorCalloutViewModel(name, linked, QuickPropertyType.CalloutProperty, callout.Color, callout.OutlineColor, callout.HasFill, callout.HasOutline,
                        new QuickPropertyEditorThemeResourcesViewModel(colorLabels, QuickPropertyEditorThemeMappings.Fill, callout.ThemeMappings),
                        new QuickPropertyEditorThemeResourcesViewModel(colorLabels, QuickPropertyEditorThemeMappings.Outline, callout.ThemeMappings));
                // Only the visual editor gets the properties gate; the audio editor gets no gate
                // and no theme resources.
                case QuickPropertiesVisualProperty visual:
                    return new QuickPropertyEditorVisualMediaViewModel(_propertiesGate, name, linked, QuickPropertyType.VisualMediaProperty, visual.Filepath,
                        new QuickPropertyEditorThemeResourcesViewModel(ThemeTagToUserLabelProvider.ThemeLogoResourceTagToUserLabels, QuickPropertyEditorThemeMappings.Logo, visual.ThemeMappings));
                case QuickPropertiesAudioProperty audio:
                    return new QuickPropertyEditorAudioMediaViewModel(name, linked, QuickPropertyType.AudioMediaProperty, audio.Filepath);
                // The arrow's colour is tied to the Outline theme mapping, not to a fill mapping.
                case QuickPropertiesArrowProperty arrow:
                    return new QuickPropertyEditorArrowViewModel(name, linked, QuickPropertyType.ArrowProperty, arrow.Color,
                        new QuickPropertyEditorThemeResourcesViewModel(colorLabels, QuickPropertyEditorThemeMappings.Outline, arrow.ThemeMappings));
                default:
                    // The concrete type name is reported as the actual value, so the unsupported
                    // kind appears in the exception message.
                    throw new ArgumentOutOfRangeException(nameof(quickProperty), quickProperty.GetType().Name, null);
            }
        }

        /// <summary>
        /// Gate use differs by kind: text, callout and arrow take the quick properties gate, visual
        /// takes the properties gate and audio takes neither.
        /// </summary>
        private BaseQuickPropertyViewModel CreatePropertiesPanelViewModel(BaseQuickProperty quickProperty, int index)
        {
            var label = quickProperty.Label;

            switch (quickProperty)
            {
                case QuickPropertiesTextProperty text:
                    return new QuickPropertiesTextViewModel(_quickPropertiesGate, index, label, text.Text, _editingAnalyticsEventTracker, _pathHelper);
                case QuickPropertiesCalloutProperty callout:
                    return new QuickPropertiesCalloutViewModel(_quickPropertiesGate, index, label, callout.Color, callout.OutlineColor, callout.Shape, _editingAnalyticsEventTracker, _pathHelper);
                case QuickPropertiesVisualProperty visual:
                    return new QuickPropertiesVisualViewModel(_propertiesGate, index, label, visual.Filepath, visual.Dimensions, visual.Online, _editingAnalyticsEventTracker, _pathHelper);
                case QuickPropertiesAudioProperty audio:
                    return new QuickPropertiesAudioViewModel(index, label, audio.Filepath, audio.Online, _editingAnalyticsEventTracker, _pathHelper);
                case QuickPropertiesArrowProperty arrow:
                    // Only the arrow takes the command combiner and palette factory, and its
                    // stroke style is converted to a string before it is passed on.
                    return new QuickPropertiesArrowViewModel(_quickPropertiesGate, _controlCommandCombiner, _themeColorPaletteFactory, index, label,
                        arrow.Color, arrow.StrokeWidth, CalloutConverter.StrokeStyleToString(arrow.Style), _editingAnalyticsEventTracker, _pathHelper);
                default:
                    throw new ArgumentOutOfRangeException(nameof(quickProperty), quickProperty.GetType().Name, null);
            }
        }
    }
}
