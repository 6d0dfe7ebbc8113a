/*
 * Keeps a short history of searches typed into a TextBox as entries in the context menu of a
 * toggle button from the box's template. The menu is found on the first loss of focus with text,
 * and the number of items it already holds is kept as a fixed block. On each loss of focus with
 * text, entries matching the text regardless of case are removed. If the menu is full, its last
 * item is dropped; before the first history entry a separator is added. The new entry then goes
 * directly below the fixed block and any separator. Choosing an entry runs a shared command that
 * writes the entry's text back into the box.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;
using NeverTranslateNS;
using WPFCommonControls;
using WPFCommonControls.ExtensionMethods;
using WPFCommonViewModel.Command;

namespace WPFCamtasia.AttachedBehaviors
{
    internal class LibrarySearchHistoryBehavior : Behavior<TextBox>
    {
        /// <summary>
        /// History entries kept below the fixed items; the separator is not counted.
        /// </summary>
        private const int Max_History_Menu_Items_Allowed = 5;

        /// <summary>
        /// Items the menu held before any history was added; the history always starts after them.
        /// </summary>
        private int _existing_Menu_Items_Count;

        private TextBox _TextBox;
        private ContextMenu _ContextMenu;
        private bool _SeparatorAdded;

        private ICommand _SetSearchCommand;

        protected override void OnAttached()
        {
            _TextBox = AssociatedObject;
            _TextBox.LostFocus += OnLostFocus;
        }

        private void OnLostFocus(object sender, RoutedEventArgs e)
        {
            if (_TextBox is null || string.IsNullOrEmpty(_TextBox.Text))
            {
                return;
            }

            if (_ContextMenu is null)
            {
                // The menu is looked up once and cached; later calls reuse it.
                _ContextMenu = _TextBox.FindChildInVisualTree<ToggleButton>(child => (child as ToggleButton).Name == NeverTranslateClass.NeverTranslate("PART_searchButtonHost"))
                                       .ContextMenu;
                _existing_Menu_Items_Count = _ContextMenu.Items.Count;
            }

            if (IsTextBoxContentInMenu())
            {
                FindTextBoxContentInMenuAndRemove();
            }

            AddMenuItem();
        }

        private bool IsTextBoxContentInMenu()
        {
            if (_TextBox is null || _ContextMenu is null)
            {
                return false;
            }

            foreach (object item in _ContextMenu.Items)
            {
                if (string.Equals(GetTextFromMenuItemObject(item), _TextBox.Text, StringComparison.CurrentCultureIgnoreCase))
                {
                    return true;
                }
            }

            return false;
        }

        private void AddMenuItem()
        {
            if (_TextBox is null || _ContextMenu is null)
            {
                return;
            }

            // Example: with 2 fixed items and a separator the limit is 5+2+1 = 8, so the ninth
            // item is never reached. Because new entries go at the top of the history, the removed
            // last item is the oldest entry.
            if (_ContextMenu.Items.Count >= MaxMenuItemsAllowed())
            {
                _ContextMenu.Items.RemoveAt(_ContextMenu.Items.Count - 1);
            }

            if (ShouldInsertSeparator())
            {
                // Placed right after the fixed block; it is inserted only once, before the first
                // history entry.
                _ContextMenu.Items.Insert(_existing_Menu_Items_Count, new Separator());
                _SeparatorAdded = true;
            }

            _ContextMenu.Items.Insert(GetInsertIndex(), GenerateMenuItem());
        }

        private bool ShouldInsertSeparator()
        {
            // True only when nothing follows the fixed block yet and that block is not empty, so a
            // menu with no original items gets no separator.
            return (_ContextMenu.Items.Count - _existing_Menu_Items_Count) == 0 && _existing_Menu_Items_Count > 0;
        }

        private int MaxMenuItemsAllowed()
        {
            return _SeparatorAdded
                ? Max_History_Menu_Items_Allowed + _existing_Menu_Items_Count + 1
                : Max_History_Menu_Items_Allowed + _existing_Menu_Items_Count;
        }

        private int GetInsertIndex()
        {
            // Example: with 2 fixed items and a separator, new entries go at index 3, above older
            // history.
            return _SeparatorAdded ? _existing_Menu_Items_Count + 1 : _existing_Menu_Items_Count;
        }

        private void FindTextBoxContentInMenuAndRemove()
        {
            if (_TextBox is null || _ContextMenu is null)
            {
                return;
            }

            // Walking backwards lets items be removed without shifting the indexes still to be
            // visited, and removes every match, not just the first.
            for (int i = _ContextMenu.Items.Count - 1; i >= 0; i--)
            {
                object item = _ContextMenu.Items.GetItemAt(i);
                if (string.Equals(GetTextFromMenuItemObject(item), _TextBox.Text, StringComparison.CurrentCultureIgnoreCase))
                {
                    _ContextMenu.Items.Remove(item);
                }
            }
        }

        private MenuItem GenerateMenuItem()
        {
            if (_TextBox is null || _ContextMenu is null)
            {
                return null;
            }

            string itemString = _TextBox.Text;
            var textBlock = new TextBlock {Text = itemString, TextTrimming = TextTrimming.CharacterEllipsis};

            return new MenuItem {
                Header = textBlock,
                Command = SetSearchCommand,
                CommandParameter = itemString,
                Style = Application.Current.Resources[NeverTranslateClass.NeverTranslate("MenuItemStyle")] as Style,
                MaxWidth = _TextBox.ActualWidth - 40
            };
        }

        private string GetTextFromMenuItemObject(object item)
        {
            // Yields null for separators or items whose header is not a TextBlock, so they never
            // match non-empty text.
            return ((item as MenuItem)?.Header as TextBlock)?.Text;
        }

        /// <summary>
        /// Created once on first use, and it can always execute; every entry shares this instance.
        /// </summary>
        public ICommand SetSearchCommand => _SetSearchCommand ?? (_SetSearchCommand = new RelayCommand<string>(SetSearch, unused => true));

        private void SetSearch(string searchText)
        {
            if (_TextBox is null)
            {
                return;
            }

            _TextBox.Text = searchText;
            // Moves the caret to the end of the restored text.
            _TextBox.CaretIndex = _TextBox.Text.Length;
        }
    }
}
