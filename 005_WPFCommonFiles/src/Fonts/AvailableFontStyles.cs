/*
 * Maps bold and italic flags to one of four font-style combo items, and applies a chosen style to
 * the current selection through the properties panel. The four items are static instances, so
 * GetFontStyle returns the same object that sits in AvailableFontStylesCollection and a caller
 * comparing by reference finds it there. SetFontStyle places its bold and italic setter calls
 * between the combiner's BeginCommandCombining and EndCommandCombining calls.
 */
using InteropDependencies.Project;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace WPFCommonFiles.Fonts
{
    using InteropDependencies.PropertiesPanel;
    using WPFCommonFiles.DataTypes;
    using IPropertiesPanel = WPFCommonFiles.Interfaces.IPropertiesPanel;

    public class
        AvailableFontStyles : IAvailableFontStyles
    {
        private readonly IPropertiesPanel _propertiesPanel;
        private readonly IControlCommandCombiner _controlCommandCombiner;

        /// <summary>
        /// Both dependencies are required; a null one throws ArgumentNullException before anything
        /// is stored.
        /// </summary>
        public AvailableFontStyles(IPropertiesPanel propertiesPanel, IControlCommandCombiner controlCommandCombiner)
        {
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _controlCommandCombiner = controlCommandCombiner ?? throw new ArgumentNullException(nameof(controlCommandCombiner));
        }

        /// <summary>
        /// The four flag combinations are tested in order, and both flags false falls through to
        /// the regular item. Example: isBold true and isItalic false fail the first two tests and
        /// return the bold item.
        /// </summary>
        public FontStyleComboxItem GetFontStyle(bool isBold, bool isItalic)
        {
            if(isBold & isItalic)
            {
                return _boldItalicStyle;
            }

            if(!isBold & isItalic)
            {
                return _regularItalicStyle;
            }

            if(isBold && !isItalic)
            {
                return _boldStyle;
            }

            return _regularStyle;
        }

        /// <summary>
        /// Each of the four styles sets bold and italic explicitly, so no earlier state carries
        /// over. A value matching none of the branches makes no panel calls but still opens and
        /// closes the combining pair.
        /// </summary>
        public void SetFontStyle(TextFontStyle textFontStyle)
        {
            _controlCommandCombiner.BeginCommandCombining();
            if(textFontStyle == TextFontStyle.Bold)
            {
                _propertiesPanel.SetSelectionBold(true);
                _propertiesPanel.SetSelectionItalic(false);
            }
            if(textFontStyle == TextFontStyle.BoldItalic)
            {
                _propertiesPanel.SetSelectionBold(true);
                _propertiesPanel.SetSelectionItalic(true);
            }
            if(textFontStyle == TextFontStyle.Regular)
            {
                _propertiesPanel.SetSelectionBold(false);
                _propertiesPanel.SetSelectionItalic(false);
            }
            if(textFontStyle == TextFontStyle.RegularItalic)
            {
                _propertiesPanel.SetSelectionBold(false);
                _propertiesPanel.SetSelectionItalic(true);
            }

            // This runs after whichever branch matched, so every Begin above is paired with an
            // End.
            _controlCommandCombiner.EndCommandCombining(false);
        }

        /// <summary>
        /// The items are built once, when the type is initialized, with display text read from the
        /// resources at that time.
        /// </summary>
        private static readonly FontStyleComboxItem _boldStyle = new()
        {
            textFontStyle = TextFontStyle.Bold,
            DisplayString = WPFElementsRes.Properties.Resources.IDS_Font_Style_Bold
        };
        private static readonly FontStyleComboxItem _regularStyle = new()
        {
            textFontStyle = TextFontStyle.Regular,
            DisplayString = WPFElementsRes.Properties.Resources.IDS_Font_Regular
        };
        private static readonly FontStyleComboxItem _regularItalicStyle = new()
        {
            textFontStyle = TextFontStyle.RegularItalic,
            DisplayString = WPFElementsRes.Properties.Resources.IDS_Font_Regular_Italic
        };
        private static readonly FontStyleComboxItem _boldItalicStyle = new()
        {
            textFontStyle = TextFontStyle.BoldItalic,
            DisplayString = WPFElementsRes.Properties.Resources.IDS_Font_Bold_Italic
        };

        /// <summary>
        /// Declaration order is display order: regular, regular italic, bold, bold italic. The
        /// ObservableCollection is exposed as IEnumerable and is shared by every instance because
        /// it is static.
        /// </summary>
        public static IEnumerable<FontStyleComboxItem> AvailableFontStylesCollection { get; } =
            new ObservableCollection<FontStyleComboxItem>
            {
                _regularStyle,
                _regularItalicStyle,
                _boldStyle,
                _boldItalicStyle
            };
    }
}
