/*
 * View model for one text quick property, holding the text and its font settings for a single item
 * identified by Index. Each font setter changes the stored AdvancedTextProperties, raises
 * PropertyChanged and forwards the new value with the item's index to the update context.
 * CopyProperties pulls the same values from another instance while the base class's _isUIUpdating
 * flag is raised, so the font setters update local state and notify bindings without sending
 * changes back. Font family and style lists come from the font context on every read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;
using WPFCommonControls.ViewModels;
using WPFCommonFiles.CustomControls;
using WPFPropertiesPanel.Extensibility.Contexts;
using WPFCommonFiles.DataTypes;
using WPFPropertiesPanel.Interfaces;
using WPFCommonViewModel.Command;
using WPFElementsRes.Properties;
using WPFCommonFiles.Helpers;
using SharedManagedTypes;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Extensibility.Contexts;
using FontHorizontalAlignment = InteropDependencies.Text.FontHorizontalAlignment;
using FontVerticalAlignment = InteropDependencies.Text.FontVerticalAlignment;
using HeaderSeparatorItemBase = WPFCommonControls.ViewModels.HeaderSeparatorItemBase;

namespace WPFCamtasia.Features.QuickProperties
{
    /// <summary>
    /// Implements IAdvancedTextProperties so text-editing controls can bind to it, and
    /// IHistoryFreezerProvider to expose the command history's freezer.
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("QuickPropertiesTextViewModelLabel: {Label}; Text: {Text}")]
    public class QuickPropertiesTextViewModel : BaseQuickPropertyViewModel, IAdvancedTextProperties, IHistoryFreezerProvider
    {
        /// <summary>
        /// Receives each edited value together with this item's Index.
        /// </summary>
        readonly IUpdateQuickPropertiesTextContext _updateQuickPropertiesContext;
        readonly ICommandHistoryAppContext _commandHistoryAppContext;

        /// <summary>
        /// Only UI state; changing it is never sent to any context.
        /// </summary>
        bool _showAdvancedTextEditing;
        readonly IAvailableFontContext _availableFontContext;
        /// <summary>
        /// Text is kept apart from the font settings and goes through the base class's
        /// UpdateProperty.
        /// </summary>
        string _text;
        /// <summary>
        /// Holds every font setting; the getters read from it and the setters write into it through
        /// UpdateTextProperty.
        /// </summary>
        AdvancedTextProperties _advancedTextProperties;

        public QuickPropertiesTextViewModel(IUpdateQuickPropertiesTextContext updateQuickPropertiesContext, ICommandHistoryAppContext commandHistoryAppContext, IAvailableFontContext availableFontContext, int index, string label, string text, AdvancedTextProperties advancedTextProperties)
            :base(index, label)
        {
            // Any of the three contexts being null throws ArgumentNullException without naming the
            // parameter; text and advanced properties are stored as given.
            if (updateQuickPropertiesContext == null || commandHistoryAppContext == null || availableFontContext == null)
            {
                throw new ArgumentNullException();
            }
            _updateQuickPropertiesContext = updateQuickPropertiesContext;
            _commandHistoryAppContext = commandHistoryAppContext;
            _availableFontContext = availableFontContext;
            _text = text;
            _advancedTextProperties = advancedTextProperties;
        }

        /// <summary>
        /// Called by UpdateQuickPropertiesModule only when vm has this exact type, which the cast
        /// below depends on.
        /// </summary>
        public override void CopyProperties(BaseQuickPropertyViewModel vm)
        {
            ValueRestorer.CallAction(ref _isUIUpdating, () =>
            {
                // Raising the flag makes each font setter below skip its call to the update
                // context, so copying values does not produce new edits.
                _isUIUpdating = true;
                
                CopyBaseProperties(vm);
                QuickPropertiesTextViewModel textQuickProperty = (QuickPropertiesTextViewModel)vm;
                Text = textQuickProperty.Text;
                // Font settings are copied one by one through their setters so each changed one
                // raises PropertyChanged for bindings.
                TextSelectionUnderline = textQuickProperty.TextSelectionUnderline;
                TextSelectionStrikethrough = textQuickProperty.TextSelectionStrikethrough;
                TextSelectionColor = textQuickProperty.TextSelectionColor;
                FontSize = textQuickProperty.FontSize;
                FontFamily = textQuickProperty.FontFamily;
                TextSelectionHAlign = textQuickProperty.TextSelectionHAlign;
                TextSelectionVAlign = textQuickProperty.TextSelectionVAlign;
                FontStyle = textQuickProperty.FontStyle;
            });
        }

        public FontStyleComboxItem GetFontStyleComboBoxItemFromFontStyle(TextFontStyle fontStyle)
        {
            // Returns null when the style is not among the available styles.
            return AvailableFontStyles.FirstOrDefault(x => x.textFontStyle == fontStyle);
        }

        public bool ShowAdvancedTextEditing
        {
            get
            {
                return _showAdvancedTextEditing;
            }
            set
            {
                // The tooltip is derived from this flag, so it is announced only when the flag
                // really changes.
                if (SetProperty(ref _showAdvancedTextEditing, value, nameof(ShowAdvancedTextEditing)))
                {
                    OnPropertyChanged(nameof(AdvancedTextEditingToggleTooltip));
                }
            }
        }

        public string Text
        {
            get { return _text; }
            set { UpdateProperty(ref _text, value, _updateQuickPropertiesContext.ChangeQuickPropertiesText); }
        }

        public IEnumerable<HeaderSeparatorItemBase> AvailableFontFamilies
        {
            // Fetched from the context on every read; nothing is cached here.
            get { return _availableFontContext.GetAvailableFontFamilies(); }
        }

        public HeaderSeparatorItemBase FontFamily
        {
            // Matches the stored font name against each family's StringVal; null when the name is
            // not in the list.
            get { return AvailableFontFamilies.FirstOrDefault(f => f.StringVal == _advancedTextProperties.FontName); }
            // A null item stores a null font name; that is sent on only when it differs from the
            // current name.
            set { UpdateTextProperty(_advancedTextProperties.FontName, value?.StringVal, v => _advancedTextProperties.FontName = v, _updateQuickPropertiesContext.ChangeQuickPropertiesFontName); }
        }

        public Color TextSelectionColor
        {
            get { return _advancedTextProperties.Color; }
            set { UpdateTextProperty(_advancedTextProperties.Color, value, v => _advancedTextProperties.Color = v, _updateQuickPropertiesContext.ChangeQuickPropertiesFontColor); }
        }

        public bool ShowTextSelectionColorSwatch
        {
            // Fixed values satisfy IAdvancedTextProperties; writes are ignored.
            get { return false; }
            set { }
        }

        public bool ShowFontNameToolTip 
        {
            get { return   false; }
        }
        
        public IEnumerable<FontStyleComboxItem> AvailableFontStyles
        {
            get { return _availableFontContext.GetAvailableFontStyles(); }
            set { }
        }

        public FontStyleComboxItem CurrentStyle
        {
            // Null when the stored style has no matching entry in AvailableFontStyles.
            get { return GetFontStyleComboBoxItemFromFontStyle(_advancedTextProperties.FontStyle); }
            // Goes through FontStyle, so the change is stored and sent like any other style edit.
            set { FontStyle = value.textFontStyle; }
        }

        public int FontSize
        {
            get { return _advancedTextProperties.FontSize; }
            set { UpdateTextProperty(_advancedTextProperties.FontSize, value, v => _advancedTextProperties.FontSize = v, _updateQuickPropertiesContext.ChangeQuickPropertiesFontSize); }
        }


        public bool TextSelectionUnderline
        {
            get { return _advancedTextProperties.Underline; }
            set { UpdateTextProperty(_advancedTextProperties.Underline, value, v => _advancedTextProperties.Underline = v, _updateQuickPropertiesContext.ChangeQuickPropertiesUnderline); }
        }


        public bool TextSelectionStrikethrough
        {
            get { return _advancedTextProperties.Strikethrough; }
            set { UpdateTextProperty(_advancedTextProperties.Strikethrough, value, v => _advancedTextProperties.Strikethrough = v, _updateQuickPropertiesContext.ChangeQuickPropertiesStrikethrough); }
        }

        public FontHorizontalAlignment TextSelectionHAlign
        {
            get { return _advancedTextProperties.HAlign; }
            set { UpdateTextProperty(_advancedTextProperties.HAlign, value, v => _advancedTextProperties.HAlign = v, _updateQuickPropertiesContext.ChangeQuickPropertiesHorizontalTextAlignment); }
        }


        public FontVerticalAlignment TextSelectionVAlign
        {
            get { return _advancedTextProperties.VAlign; }
            set { UpdateTextProperty(_advancedTextProperties.VAlign, value, v => _advancedTextProperties.VAlign = v, _updateQuickPropertiesContext.ChangeQuickPropertiesVerticalTextAlignment); }
        }

        /// <summary>
        /// Auto-rotate is reported as unknown and not available for quick-properties text; writes
        /// are ignored.
        /// </summary>
        public Nullable<bool> AutoRotateText {
            get
            {
                return null;
            }
            set { }
        }

        public bool HasAutoRotateText
        {
            get { return false; }
            set { }
        }

        public TextFontStyle FontStyle
        {
            get { return _advancedTextProperties.FontStyle; }
            set { UpdateTextProperty(_advancedTextProperties.FontStyle, value, v => _advancedTextProperties.FontStyle = v, _updateQuickPropertiesContext.ChangeQuickPropertiesFontStyle); }
        }

        /// <summary>
        /// Stores a changed font setting in the text properties and, unless the change comes from
        /// CopyProperties, sends it on for this item's index.
        /// </summary>
        void UpdateTextProperty<T>(T current, T value, Action<T> store, Action<int, T> changeProperty, [System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            // Equal values stop here, so nothing is raised or sent. For example, FontSize 12 set
            // to 12 returns at once; set to 14, it stores 14, raises "FontSize" and calls
            // ChangeQuickPropertiesFontSize(Index, 14).
            if (EqualityComparer<T>.Default.Equals(current, value))
            {
                return;
            }
            // Stored before notifying so that handlers reading the property see the new value.
            store(value);
            OnPropertyChanged(propertyName);
            // While CopyProperties runs, the flag is raised and the value is only mirrored
            // locally.
            if (!_isUIUpdating)
            {
                changeProperty(Index, value);
            }
        }

        public string AdvancedTextEditingToggleTooltip
        {
            get { return ShowAdvancedTextEditing ? Resources.IDS_Tooltip_Hide_Advanced_Text_Editing_Properties : Resources.IDS_Tooltip_Show_Advanced_Text_Editing_Properties; }
        }

        void ToggleAdvancedTextEditing()
        {
            ShowAdvancedTextEditing = !ShowAdvancedTextEditing;
        }

        ICommand _toggleAdvancedTextEditingCommand;
        public ICommand ToggleAdvancedTextEditingCommand
        {
            // Created on the first read and reused; it can always execute.
            get { return _toggleAdvancedTextEditingCommand ?? (_toggleAdvancedTextEditingCommand = new RelayCommand(ToggleAdvancedTextEditing, () => true)); }
        }

        public IHistoryFreezer HistoryFreezer
        {
            // Passed through from the command history context on each read.
            get { return _commandHistoryAppContext.HistoryFreezer; }
        }
    }
}
