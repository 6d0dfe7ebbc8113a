/*
 * A bindable entry for one cursor image replacement choice, pairing a replacement type with its
 * display text, glyph template and tooltip. Every setter goes through SetProperty, so bindings are
 * notified only when a value actually changes.
 */
using System.Windows.Controls;
using InteropDependencies.CursorImage;
using WPFCommonViewModel.ViewModel;

namespace WPFPropertiesPanel.DataTypes
{
    public class CursorImageItemType : ViewModelBase
    {
        #region field

        private CursorImageReplacementType _replacementType;
        private string _text;
        private ControlTemplate _glyph;
        private string _tooltip;

        #endregion

        public CursorImageReplacementType ReplacementType
        {
            get { return _replacementType; }
            set { SetProperty(ref _replacementType, value); }
        }


        public string Text
        {
            get { return _text; }
            set { SetProperty(ref _text, value); }
        }


        public ControlTemplate Glyph
        {
            get { return _glyph; }
            set { SetProperty(ref _glyph, value); }
        }


        public string ToolTip
        {
            get { return _tooltip; }
            set { SetProperty(ref _tooltip, value); }
        }
    }
}
