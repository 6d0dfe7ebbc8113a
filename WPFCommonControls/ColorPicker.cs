using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace WPFCommonControls
{
    /// <summary>
    /// A color swatch that opens a picker: the palette it is given, a saturation and brightness
    /// square with a hue slider, and the user's own swatches, which all pickers share.
    /// </summary>
    [TemplatePart(Name = PartPopup, Type = typeof(Popup))]
    [TemplatePart(Name = PartModeTabs, Type = typeof(TabControl))]
    [TemplatePart(Name = PartMyColors, Type = typeof(Selector))]
    [TemplatePart(Name = PartAddToMyColors, Type = typeof(ButtonBase))]
    public class ColorPicker : Control
    {
        /// <summary>
        /// The page a picker shows when it opens.
        /// </summary>
        public enum PickerMode
        {
            Palette,
            Custom
        }

        public static readonly DependencyProperty ColorProperty = DependencyProperty.Register(
            nameof(Color),
            typeof(Color),
            typeof(ColorPicker),
            new FrameworkPropertyMetadata(Colors.White, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty ColorPaletteProperty = DependencyProperty.Register(
            nameof(ColorPalette),
            typeof(FrameworkElement),
            typeof(ColorPicker),
            new PropertyMetadata(null));

        private const string PartPopup = "PART_Popup";
        private const string PartModeTabs = "PART_ModeTabs";
        private const string PartMyColors = "PART_MyColors";
        private const string PartAddToMyColors = "PART_AddToMyColors";

        private static readonly ObservableCollection<Color> _myColorsSwatches = new ObservableCollection<Color>();
        private static PickerMode _defaultMode = PickerMode.Palette;

        private Popup _popup;
        private TabControl _modeTabs;
        private Selector _myColors;
        private ButtonBase _addToMyColors;

        static ColorPicker()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ColorPicker), new FrameworkPropertyMetadata(typeof(ColorPicker)));
        }

        /// <summary>
        /// Raised when the shared swatches change, by <see cref="SetMyColors"/> or by a user adding
        /// a color in any picker.
        /// </summary>
        public static event EventHandler MyColorsSwatchesChanged;

        /// <summary>
        /// Raised when the picker opens, before the user changes anything.
        /// </summary>
        public event EventHandler ColorPickerStarted;

        /// <summary>
        /// Raised when the picker closes.
        /// </summary>
        public event EventHandler ColorPickerEnded;

        /// <summary>
        /// The user's own swatches, shared by all pickers.
        /// </summary>
        public static IEnumerable<Color> MyColorsSwatches => _myColorsSwatches;

        public Color Color
        {
            get => (Color)GetValue(ColorProperty);
            set => SetValue(ColorProperty, value);
        }

        /// <summary>
        /// The element shown on the palette page; null leaves the page empty.
        /// </summary>
        public FrameworkElement ColorPalette
        {
            get => (FrameworkElement)GetValue(ColorPaletteProperty);
            set => SetValue(ColorPaletteProperty, value);
        }

        /// <summary>
        /// Replaces the shared swatches.
        /// </summary>
        public static void SetMyColors(IEnumerable<Color> colors)
        {
            _myColorsSwatches.Clear();
            if (colors != null)
            {
                foreach (Color color in colors)
                {
                    _myColorsSwatches.Add(color);
                }
            }

            MyColorsSwatchesChanged?.Invoke(null, EventArgs.Empty);
        }

        /// <summary>
        /// Sets the page that every picker shows the next time it opens.
        /// </summary>
        public static void SetDefaultMode(PickerMode mode)
        {
            _defaultMode = mode;
        }

        public override void OnApplyTemplate()
        {
            if (_popup != null)
            {
                _popup.Opened -= OnPopupOpened;
                _popup.Closed -= OnPopupClosed;
            }

            if (_myColors != null)
            {
                _myColors.SelectionChanged -= OnMyColorSelected;
            }

            if (_addToMyColors != null)
            {
                _addToMyColors.Click -= OnAddToMyColorsClick;
            }

            base.OnApplyTemplate();

            _popup = GetTemplateChild(PartPopup) as Popup;
            _modeTabs = GetTemplateChild(PartModeTabs) as TabControl;
            _myColors = GetTemplateChild(PartMyColors) as Selector;
            _addToMyColors = GetTemplateChild(PartAddToMyColors) as ButtonBase;

            if (_popup != null)
            {
                _popup.Opened += OnPopupOpened;
                _popup.Closed += OnPopupClosed;
            }

            if (_myColors != null)
            {
                _myColors.SelectionChanged += OnMyColorSelected;
            }

            if (_addToMyColors != null)
            {
                _addToMyColors.Click += OnAddToMyColorsClick;
            }
        }

        /// <summary>
        /// Opens on the default page; without a palette the custom page is shown.
        /// </summary>
        private void OnPopupOpened(object sender, EventArgs e)
        {
            if (_modeTabs != null)
            {
                bool showPalette = _defaultMode == PickerMode.Palette && ColorPalette != null;
                _modeTabs.SelectedIndex = showPalette ? 0 : 1;
            }

            ColorPickerStarted?.Invoke(this, EventArgs.Empty);
        }

        private void OnPopupClosed(object sender, EventArgs e)
        {
            ColorPickerEnded?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Picking one of the user's swatches takes its color; the selection is then cleared so the
        /// same swatch can be picked again.
        /// </summary>
        private void OnMyColorSelected(object sender, SelectionChangedEventArgs e)
        {
            if (_myColors.SelectedItem is Color color)
            {
                SetCurrentValue(ColorProperty, color);
                _myColors.SelectedIndex = -1;
            }
        }

        private void OnAddToMyColorsClick(object sender, RoutedEventArgs e)
        {
            if (_myColorsSwatches.Contains(Color))
            {
                return;
            }

            _myColorsSwatches.Add(Color);
            MyColorsSwatchesChanged?.Invoke(null, EventArgs.Empty);
        }
    }
}
