using System;
using System.Collections.ObjectModel;
using WPFCommonControls.ViewModels;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.ViewModel;

namespace WPFCamtasia.ViewModel
{
    /// <summary>
    /// Holds the fonts offered for captions and tells the caption editors when the rich text's size
    /// changed.
    /// </summary>
    public class CaptionsFontManager : ViewModelBase
    {
        private readonly ICaptionsGate _captionsGate;
        private readonly IFontLoader _fontLoader;

        public event EventHandler RichTextSizeChanged;

        public ObservableCollection<HeaderSeparatorItemBase> FontList { get; } = new ObservableCollection<HeaderSeparatorItemBase>();

        public CaptionsFontManager(ICaptionsGate captionsGate, IFontLoader fontLoader)
        {
            _captionsGate = captionsGate;
            _fontLoader = fontLoader;
        }

        /// <summary>
        /// The gate's accessible (ADA) fonts come first, then a separator and every available font.
        /// </summary>
        public void PopulateFontList()
        {
            FontList.Clear();
            var adaFonts = _captionsGate?.GetADAFontList();
            if (adaFonts != null && adaFonts.Count > 0)
            {
                foreach (var font in adaFonts)
                {
                    FontList.Add(new HeaderSeparatorItemBase { StringVal = font });
                }
                FontList.Add(new HeaderSeparatorItemBase { IsSeparator = true });
            }

            if (_fontLoader != null)
            {
                foreach (var font in _fontLoader.GetAvailableFontFamilies())
                {
                    FontList.Add(font);
                }
            }
        }

        public void OnRichTextSizeChanged(EventArgs e)
        {
            RichTextSizeChanged?.Invoke(this, e);
        }
    }
}
