/*
 * Bindable view model for one spelling suggestion: the original text, the suggested replacement,
 * and whether the item is enabled. Each setter goes through Prism's SetProperty, which raises
 * PropertyChanged only when the value actually changes. Both strings start out empty, and
 * IsEnabled starts out true.
 */
using Prism.Mvvm;

namespace WPFCommonFiles.SpellCheck
{
    public class SpellingSuggestionViewModel : BindableBase
    {
        private string _originalText = string.Empty;
        public string OriginalText
        {
            get => _originalText;
            set => SetProperty(ref _originalText, value);
        }

        private string _suggestedText = string.Empty;
        public string SuggestedText
        {
            get => _suggestedText;
            set => SetProperty(ref _suggestedText, value);
        }

        private bool _isEnabled = true;
        public bool IsEnabled
        {
            get => _isEnabled;
            set => SetProperty(ref _isEnabled, value);
        }
    }
}
