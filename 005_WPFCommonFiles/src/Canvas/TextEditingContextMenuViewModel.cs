/*
 * Supplies the text editor's right-click menu with cut, copy, paste, paste-as-plain-text and
 * spelling-correction commands. The clipboard commands do no text handling themselves; they send
 * standard Windows edit messages through the editor interop. Cut and copy are enabled only when
 * the selection captured at construction is non-empty, and both paste commands ask the clipboard
 * for text each time enablement is evaluated. Spelling suggestions are computed once, for the text
 * under the cursor, during construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Prism.Commands;
using Prism.Mvvm;
using WPFCommonFiles.SpellCheck;
using WPFCommonFiles.Wrappers;
using WPFElementsRes.Properties;

namespace WPFCommonFiles.Canvas
{
    public class TextEditingContextMenuViewModel : BindableBase
    {
        public const uint WM_CUT = 0x0300;
        public const uint WM_COPY = 0x0301;
        public const uint WM_PASTE = 0x0302;
        /// <summary>
        /// The plain-text paste sends EM_PASTESPECIAL with CF_UNICODETEXT, the standard Unicode
        /// text clipboard format, as its parameter.
        /// </summary>
        public const uint EM_PASTESPECIAL = 0x0440;
        public const uint CF_UNICODETEXT = 13;

        /// <summary>
        /// This is a snapshot of the selection at construction and is used only by the cut and copy
        /// enablement checks.
        /// </summary>
        private readonly string _selectedText;
        private readonly WPFCommonFiles.Interfaces.IEditorInterop _editorInterop;
        private readonly ISpellCheckService _spellCheckService;
        private readonly IClipboard _clipboardWrap;
        private IEnumerable<SpellingSuggestionViewModel> _spellingSuggestions;

        public TextEditingContextMenuViewModel(string selectedText, string textUnderCursor, WPFCommonFiles.Interfaces.IEditorInterop editorInterop, ISpellCheckService spellCheckService, IClipboard clipboardWrap)
        {
            _selectedText = selectedText ?? throw new ArgumentNullException(nameof(selectedText));
            _editorInterop = editorInterop ?? throw new ArgumentNullException(nameof(editorInterop));
            _spellCheckService = spellCheckService ?? throw new ArgumentNullException(nameof(spellCheckService));
            _clipboardWrap = clipboardWrap ?? throw new ArgumentNullException(nameof(clipboardWrap));

            // This is checked after the fields are assigned, but before the spell check that reads
            // it.
            if (textUnderCursor == null)
                throw new ArgumentNullException(nameof(textUnderCursor));

            PopulateSpellingSuggestions(textUnderCursor);
        }

        public IEnumerable<SpellingSuggestionViewModel> SpellingSuggestions
        {
            get => _spellingSuggestions;
            set => SetProperty(ref _spellingSuggestions, value);
        }

        /// <summary>
        /// The disabled placeholder item has no OriginalText, so this path relies on the view
        /// disabling that item.
        /// </summary>
        private void CorrectSpelling(SpellingSuggestionViewModel suggestionVM)
        {
            _spellCheckService.CorrectSpelling(suggestionVM.OriginalText, suggestionVM.SuggestedText);
        }

        /// <summary>
        /// Each command is built on first access and then reused, so bindings always get the same
        /// instance.
        /// </summary>
        public ICommand CorrectSpellingCommand => _correctSpellingCommand ?? (_correctSpellingCommand = new DelegateCommand<SpellingSuggestionViewModel>(CorrectSpelling));
        public ICommand CutTextCommand => _cutTextCommand ?? (_cutTextCommand = new DelegateCommand(() => { _editorInterop.SendTextEditingCommandMsg(WM_CUT); }, () => !string.IsNullOrEmpty(_selectedText)));
        public ICommand CopyTextCommand => _copyTextCommand ?? (_copyTextCommand = new DelegateCommand(() => { _editorInterop.SendTextEditingCommandMsg(WM_COPY); }, () => !string.IsNullOrEmpty(_selectedText)));
        public ICommand PasteTextCommand => _pasteTextCommand ?? (_pasteTextCommand = new DelegateCommand(() => { _editorInterop.SendTextEditingCommandMsg(WM_PASTE); }, () => _clipboardWrap.ContainsText()));
        public ICommand PasteAsPlainTextCommand => _pasteAsPlainTextCommand ?? (_pasteAsPlainTextCommand = new DelegateCommand(() => { _editorInterop.SendTextEditingCommandMsg(EM_PASTESPECIAL, CF_UNICODETEXT); }, () => _clipboardWrap.ContainsText()));

        /// <summary>
        /// When the text has no spelling error, this returns early and SpellingSuggestions stays
        /// null.
        /// </summary>
        private void PopulateSpellingSuggestions(string text)
        {
            if (!_spellCheckService.HasSpellingError(text))
                return;

            var suggestionVMs = new List<SpellingSuggestionViewModel>();
            var suggestions = _spellCheckService.GetSpellingSuggestions(text);
            // For example, "teh" with suggestions "the" and "tech" gives two items, each with
            // OriginalText "teh". With no suggestions, the list holds a single disabled item
            // carrying the no-suggestions message.
            if (suggestions.Any())
            {
                foreach (string suggestion in suggestions)
                {
                    var viewModel = new SpellingSuggestionViewModel()
                    {
                        OriginalText = text,
                        SuggestedText = suggestion
                    };
                    suggestionVMs.Add(viewModel);
                }
            }
            else
            {                
                var viewModel = new SpellingSuggestionViewModel()
                {
                    SuggestedText = Resources.IDS_SpellCheck_NoSuggestions,
                    IsEnabled = false
                };
                suggestionVMs.Add(viewModel);
            }

            SpellingSuggestions = suggestionVMs;
        }

        private ICommand _correctSpellingCommand;
        private ICommand _cutTextCommand;
        private ICommand _copyTextCommand;
        private ICommand _pasteTextCommand;
        private ICommand _pasteAsPlainTextCommand;
    }
}
