/*
 * Decides whether the focused element should keep a key press, by checking the element's runtime
 * type against a type list chosen per key, and gives an element both logical and keyboard focus.
 * The two methods share only the static type lists.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

using Key = System.Windows.Input.Key;
using Slider = System.Windows.Controls.Slider;
using TextBox = System.Windows.Controls.TextBox;

using WPFCommonControls;

namespace WPFCommonFiles.UI
{
    public static class FocusController
    {
        /// <summary>
        /// Arrow keys have the widest list, because sliders, splitters and thumbnails also use
        /// arrows for movement.
        /// </summary>
        private static readonly Type[] _arrowKeyPriorityFocusTypes = new Type[] {
            typeof(TextBoxBase),
            typeof(ButtonBase),
            typeof(ComboBox),
            typeof(ComboBoxItem),
            typeof(HeaderedItemsControl),
            typeof(ListViewItem),
            typeof(DataGridCell),
            typeof(TreeViewItem),
            typeof(Slider),
            typeof(SaturationBrightnessSlider),
            typeof(WPFCommonFiles.ToolPanel.PreviewThumbnailControlBase),
            typeof(GridSplitter),
            typeof(WPFCommonFiles.Controls.GridColumnSnapper),
        };

        /// <summary>
        /// For Enter, Slider and GridSplitter are absent, so a focused Slider keeps the arrow keys
        /// but not Enter.
        /// </summary>
        private static readonly Type[] _enterKeyPriorityFocusTypes = new Type[] {
            typeof(TextBoxBase),
            typeof(ButtonBase),
            typeof(ComboBox),
            typeof(ComboBoxItem),
            typeof(HeaderedItemsControl),
            typeof(ListViewItem),
            typeof(DataGridCell),
            typeof(TreeViewItem),
        };

        /// <summary>
        /// For Space, only text input keeps the key; a focused Button gives Space up.
        /// </summary>
        private static readonly Type[] _spaceKeyPriorityFocusTypes = new Type[] {
            typeof(TextBoxBase),
        };

        public static bool FocusedControlHasInputPriorityForKey(IInputElement element, Key key) {
            if (element == null) {
                return false;
            }

            // Any key other than Space, Enter and the four arrows selects no list, so the method
            // answers false.
            Type[] types = key switch {
                Key.Space => _spaceKeyPriorityFocusTypes,
                Key.Enter => _enterKeyPriorityFocusTypes,
                Key.Left or Key.Right or Key.Up or Key.Down => _arrowKeyPriorityFocusTypes,
                _ => null,
            };

            if (types == null) {
                return false;
            }

            // IsInstanceOfType also matches subclasses, so a TextBox matches TextBoxBase. For
            // example, a TextBox with Space gives true, while a Button with Space gives false.
            return types.Any(fst => fst == null
                ? false
                : fst == element?.GetType()
                    || fst.IsInstanceOfType(element));
        }

        public static void FocusElement(IInputElement element) {
            if (element == null) {
                return;
            }

            // Focus() sets logical focus within the focus scope. Keyboard.Focus then also moves
            // keyboard focus to the element.
            element.Focus();
            Keyboard.Focus(element);
        }
    }
}
