/*
 * Supplies the list of font families offered to the user; the list is built on first request and
 * reused afterwards. Families come from the editor interop layer and are filtered by the font
 * family verifier. If that layer returns nothing, installed system fonts that have a regular style
 * are used instead. Every name is converted to the current culture through
 * FontFamilyNameConverter, which also converts names back to English.
 */
using WPFCommonFiles.Interfaces;

namespace WPFCommonFiles.Helpers {
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Drawing.Text;
	using System.Globalization;
	using System.Linq;
	using WPFCommonControls.ViewModels;
	using NeverTranslate = NeverTranslateNS.NeverTranslateClass;

	public class FontLoader : IFontLoader {
		/// <summary>
		/// Set after the first load whatever its outcome, so an empty result is kept and not
		/// retried.
		/// </summary>
		private bool _fontsLoaded;
		private readonly IEditorInterop _editorInteropManager;
		private readonly IFontFamilyVerifier _fontFamilyVerifier;
		private List<HeaderSeparatorItemBase> _availableFontFamilies = new List<HeaderSeparatorItemBase>();

		public FontLoader(IEditorInterop editorInteropManager, IFontFamilyVerifier fontFamilyVerifier) {
			if (editorInteropManager == null) throw new ArgumentNullException("editorInteropManager");
			if (fontFamilyVerifier == null) throw new ArgumentNullException("fontFamilyVerifier");

			_editorInteropManager = editorInteropManager;
			_fontFamilyVerifier = fontFamilyVerifier;
		}

		public IEnumerable<HeaderSeparatorItemBase> GetAvailableFontFamilies() {
			if (!_fontsLoaded) {
				LoadFontFamilies();
			}
			return _availableFontFamilies;
		}

		private void LoadFontFamilies() {
			var managedFontFamilies = _editorInteropManager.GetUnmanagedFontFamilies();

			// A null list and an empty list both fall through to the installed fonts branch; the
			// verifier applies only to the interop list.
			if (managedFontFamilies != null && managedFontFamilies.Any()) {
				_availableFontFamilies = new List<HeaderSeparatorItemBase>(managedFontFamilies.Count);
				for (var i = 0; i < managedFontFamilies.Count; i++) {
					if (_fontFamilyVerifier.IsValidFontFamily(managedFontFamilies[i])) {
						var vm = new HeaderSeparatorItemBase() { StringVal = FontFamilyNameConverter.ToUIFontFamily(managedFontFamilies[i]) };
						_availableFontFamilies.Add(vm);
					}
				}
			} else {
				// If we don't have a list of unmanaged fonts, use the installed fonts.
				var fonts = new InstalledFontCollection();
				var fontFamilyLen = fonts.Families.GetLength(0);
				_availableFontFamilies = new List<HeaderSeparatorItemBase>(fontFamilyLen);

				for (var i = 0; i < fontFamilyLen; i++) {
					var fontFamily = fonts.Families[i];
					// Only families with a regular style are kept in this branch.
					if (fontFamily.IsStyleAvailable(FontStyle.Regular)) {
						var vm = new HeaderSeparatorItemBase() { StringVal = FontFamilyNameConverter.ToUIFontFamily(fontFamily.Name) };
						_availableFontFamilies.Add(vm);
					}
				}
			}
			_fontsLoaded = true;
		}
	}

	// Font family names are converted back and forth between English and the current UI culture,
	// so that names stored in English are shown localized and localized names are stored in English.
	public static class FontFamilyNameConverter {
		/// <summary>
		/// Returns the family's en-US name through System.Drawing. The input comes back unchanged
		/// when it is excluded, or when it is not an installed family, because the FontFamily
		/// constructor then throws ArgumentException.
		/// </summary>
		public static string ToEnglishFontFamily(string UIFontFamily) {
			try {
				if(!ShouldConvert(UIFontFamily))
					return UIFontFamily;
			
				var fontFamily = new FontFamily(UIFontFamily);
				var us = new CultureInfo(NeverTranslate.NeverTranslate("en-US")).LCID;
				return fontFamily.GetName(us);
			} catch (ArgumentException) {
				return UIFontFamily;
			}	
		}

		/// <summary>
		/// Picks the localized name with the current formatting culture's LCID, not the UI
		/// culture's; unknown families come back unchanged.
		/// </summary>
		public static string ToUIFontFamily(string EnglishFontFamily) {
			try {
				if (!ShouldConvert(EnglishFontFamily))
					return EnglishFontFamily;
			
				var fontFamily = new FontFamily(EnglishFontFamily);
				var lcid = System.Threading.Thread.CurrentThread.CurrentCulture.LCID;
				return fontFamily.GetName(lcid);
			} catch (ArgumentException) {
				return EnglishFontFamily;
			}
		}
	
		/// <summary>
		/// Any name containing Source Sans Pro passes through as is in both directions, so it is
		/// never swapped for its Japanese name.
		/// </summary>
		private static bool ShouldConvert(string CandidateName) {
			// Unfortunately Source Sans Pro has a Japanese name.
			if (CandidateName.Contains(NeverTranslate.NeverTranslate("Source Sans Pro")))
				return false;

			return true;
		}
	}
}
