/*
 * Mirrors the text properties of the current annotation selection as bindable values that flow in
 * two directions. Values from the engine come in through Initialize, which reads them from the
 * gate, or through UpdateTextProperties. Both set the public properties with _isUpdating raised,
 * so they notify bindings without sending anything back. A user edit goes through the same setters
 * into Update, which calls the gate's matching selection method only when the value actually
 * changed. The indeterminate and show flags only flow inward.
 */
namespace WPFPropertiesPanel.ViewModel.Text
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Windows.Media;

    using InteropDependencies.Text;
    using Prism.Mvvm;
    using IPropertiesPanel = WPFCommonFiles.Interfaces.IPropertiesPanel;
    using TextUpdateEventArgs = WPFCommonFiles.TextUpdateEventArgs;

    /// <summary>
    /// The text properties of the selected callout: shown as the engine reports them, and each
    /// edit sent to the properties panel gate for the text selection.
    /// </summary>
    public class TextViewModel : BindableBase, ITextViewModel
    {
        private readonly IPropertiesPanel _propertiesPanel;
        /// <summary>
        /// True only while UpdateTextProperties runs; while it is set, setters still notify
        /// bindings but do not call the gate, so engine values are not echoed back to the
        /// selection.
        /// </summary>
        private bool _isUpdating;
        private bool _isBold;
        private bool _isItalic;
        private bool _isUnderline;
        private bool _isStrikethrough;
        private bool _textStyleIsIndeterminate;
        private Color _fontColor;
        private bool _fontColorIsIndeterminate;
        private string _fontFamily;
        private int _fontSize;
        private FontHorizontalAlignment _hAlign;
        private FontVerticalAlignment _vAlign;
        private double _horizontalSpace;
        private double _verticalSpace;
        private bool _showHorizontalSpace;
        private bool _showVerticalSpace;

        public TextViewModel(IPropertiesPanel propertiesPanel)
        {
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
        }

        /// <summary>
        /// Setting the value it already holds does nothing, because SetProperty returns false and
        /// no gate call follows.
        /// </summary>
        public bool IsBold { get => _isBold; set => Update(ref _isBold, value, _propertiesPanel.SetSelectionBold); }

        public bool IsItalic { get => _isItalic; set => Update(ref _isItalic, value, _propertiesPanel.SetSelectionItalic); }

        public bool IsUnderline { get => _isUnderline; set => Update(ref _isUnderline, value, _propertiesPanel.SetSelectionUnderline); }

        public bool IsStrikethrough { get => _isStrikethrough; set => Update(ref _isStrikethrough, value, _propertiesPanel.SetSelectionStrikethrough); }

        public Color FontColor { get => _fontColor; set => Update(ref _fontColor, value, _propertiesPanel.SetSelectionColor); }

        public string FontFamily { get => _fontFamily; set => Update(ref _fontFamily, value, _propertiesPanel.SetSelectionFontName); }

        public int FontSize { get => _fontSize; set => Update(ref _fontSize, value, _propertiesPanel.SetSelectionFontSize); }

        public FontHorizontalAlignment HAlign { get => _hAlign; set => Update(ref _hAlign, value, _propertiesPanel.SetSelectionHAlign); }

        public FontVerticalAlignment VAlign { get => _vAlign; set => Update(ref _vAlign, value, _propertiesPanel.SetSelectionVAlign); }

        public double HorizontalSpace { get => _horizontalSpace; set => Update(ref _horizontalSpace, value, _propertiesPanel.SetSelectionHorizontalSpace); }

        public double VerticalSpace { get => _verticalSpace; set => Update(ref _verticalSpace, value, _propertiesPanel.SetSelectionVerticalSpace); }

        /// <summary>
        /// These four flags have private setters and no gate method; the engine alone sets them,
        /// and they are never sent.
        /// </summary>
        public bool TextStyleIsIndeterminate { get => _textStyleIsIndeterminate; private set => SetProperty(ref _textStyleIsIndeterminate, value); }

        public bool FontColorIsIndeterminate { get => _fontColorIsIndeterminate; private set => SetProperty(ref _fontColorIsIndeterminate, value); }

        public bool ShowHorizontalSpace { get => _showHorizontalSpace; private set => SetProperty(ref _showHorizontalSpace, value); }

        public bool ShowVerticalSpace { get => _showVerticalSpace; private set => SetProperty(ref _showVerticalSpace, value); }

        /// <summary>
        /// Takes the text properties the engine reports for the current annotation selection.
        /// </summary>
        public void Initialize()
        {
            // If there are no annotation args, or they carry no text args, the current values stay
            // as they are.
            var textUpdateArgs = _propertiesPanel.GetAnnotationArgs()?.TextUpdateArgs;
            if (textUpdateArgs != null)
            {
                UpdateTextProperties(textUpdateArgs);
            }
        }

        /// <summary>
        /// Shows the engine's values without sending them back.
        /// </summary>
        public void UpdateTextProperties(TextUpdateEventArgs args)
        {
            // The finally block resets the flag even if a setter throws; without it, later user
            // edits would never reach the gate.
            _isUpdating = true;
            try
            {
                IsBold = args.IsBold;
                IsItalic = args.IsItalic;
                IsUnderline = args.IsUnderline;
                IsStrikethrough = args.IsStrikethrough;
                TextStyleIsIndeterminate = args.TextStyleIsIndeterminate;
                FontColor = args.FontColor;
                FontColorIsIndeterminate = args.FontColorIsIndeterminate;
                FontFamily = args.FontFamily;
                FontSize = args.FontSize;
                HAlign = args.HAlign;
                VAlign = args.VAlign;
                HorizontalSpace = args.HorizontalSpace;
                VerticalSpace = args.VerticalSpace;
                ShowHorizontalSpace = args.ShowHorizontalSpace;
                ShowVerticalSpace = args.ShowVerticalSpace;
            }
            finally
            {
                _isUpdating = false;
            }
        }

        /// <summary>
        /// CallerMemberName supplies the calling property's name for the change notification. For
        /// example, a user changing IsBold from false to true makes SetProperty return true and,
        /// with _isUpdating false, calls SetSelectionBold(true); setting true again calls nothing.
        /// </summary>
        private void Update<T>(ref T field, T value, Action<T> sendToSelection, [CallerMemberName] string propertyName = null)
        {
            if (SetProperty(ref field, value, propertyName) && !_isUpdating)
            {
                sendToSelection(value);
            }
        }
    }
}
