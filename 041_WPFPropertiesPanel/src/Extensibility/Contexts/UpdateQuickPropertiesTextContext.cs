/*
 * Passes each text quick property change, together with the quick property's index, unchanged to
 * the quick properties gate. Apart from that one gate reference, which is set once, it holds no
 * state.
 */
using System;
using System.Windows.Media;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using FontHorizontalAlignment = InteropDependencies.Text.FontHorizontalAlignment;
using FontVerticalAlignment = InteropDependencies.Text.FontVerticalAlignment;

namespace WPFPropertiesPanel.Extensibility.Contexts
{
    /// <summary>
    /// Hands the text quick property's changes on to the quick properties gate.
    /// </summary>
    public class UpdateQuickPropertiesTextContext : IUpdateQuickPropertiesTextContext
    {
        /// <summary>
        /// The only collaborator. Every method calls it exactly once with the same arguments it
        /// received.
        /// </summary>
        private readonly IQuickProperties _quickPropertiesGate;

        /// <summary>
        /// A null gate is rejected here, so none of the forwarding methods needs to check it.
        /// </summary>
        public UpdateQuickPropertiesTextContext(IQuickProperties quickPropertiesGate)
        {
            if (quickPropertiesGate == null)
                throw new ArgumentNullException("quickPropertiesGate");

            _quickPropertiesGate = quickPropertiesGate;
        }

        /// <summary>
        /// The index is passed through without a range check; the gate decides what an out-of-range
        /// index does.
        /// </summary>
        public void ChangeQuickPropertiesText(int index, string text)
        {
            _quickPropertiesGate.ChangeQuickPropertiesText(index, text);
        }

        public void ChangeQuickPropertiesFontName(int index, string fontName)
        {
            _quickPropertiesGate.ChangeQuickPropertiesFontName(index, fontName);
        }

        public void ChangeQuickPropertiesFontSize(int index, int fontSize)
        {
            _quickPropertiesGate.ChangeQuickPropertiesFontSize(index, fontSize);
        }

        public void ChangeQuickPropertiesFontStyle(int index, TextFontStyle textFontStyle)
        {
            _quickPropertiesGate.ChangeQuickPropertiesFontStyle(index, textFontStyle);
        }

        public void ChangeQuickPropertiesFontColor(int index, Color color)
        {
            _quickPropertiesGate.ChangeQuickPropertiesFontColor(index, color);
        }

        public void ChangeQuickPropertiesUnderline(int index, bool underline)
        {
            _quickPropertiesGate.ChangeQuickPropertiesUnderline(index, underline);
        }

        public void ChangeQuickPropertiesStrikethrough(int index, bool strikethrough)
        {
            _quickPropertiesGate.ChangeQuickPropertiesStrikethrough(index, strikethrough);
        }

        /// <summary>
        /// The alignment types are aliased from InteropDependencies.Text, so the engine's enum
        /// values are passed through as they are.
        /// </summary>
        public void ChangeQuickPropertiesHorizontalTextAlignment(int index, FontHorizontalAlignment hAlign)
        {
            _quickPropertiesGate.ChangeQuickPropertiesHorizontalTextAlignment(index, hAlign);
        }

        public void ChangeQuickPropertiesVerticalTextAlignment(int index, FontVerticalAlignment vAlign)
        {
            _quickPropertiesGate.ChangeQuickPropertiesVerticalTextAlignment(index, vAlign);
        }
    }
}
