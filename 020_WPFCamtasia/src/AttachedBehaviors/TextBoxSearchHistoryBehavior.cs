using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;
using NeverTranslateNS;
using WPFCommonControls.ExtensionMethods;
using WPFCommonViewModel.Command;
using WPFElementsRes.Properties;

namespace WPFCamtasia.AttachedBehaviors
{
    /// <summary>
    /// Keeps a most-recent-first search history in the context menu of a toggle button named
    /// "SearchHistoryHost", placed after any items the menu already had.
    /// </summary>
    class TextBoxSearchHistoryBehavior : Behavior<TextBox>
    {
        #region Dependencies Properties

        public static readonly DependencyProperty ParentUserControlProperty =
           DependencyProperty.Register(
              "ParentUserControl",
              typeof(UserControl),
              typeof(TextBoxSearchHistoryBehavior),
              new PropertyMetadata(null));

        public UserControl ParentUserControl
        {
            get => (UserControl)GetValue(ParentUserControlProperty);
            set => SetValue(ParentUserControlProperty, value);
        }
        #endregion Dependencies Properties

        #region Private Members

        /// <summary>
        /// The items below the history are a separator and "Clear". Index math relies on these
        /// being the last two entries once history exists.
        /// </summary>
        private const int _menuItemsAddedForClear = 2;    // Extra menu items: separator + "Clear"
        private const int _maxHistoryMenuItemsAllowed = 13; // Maximum items allowed in search history menu, not including separator or "clear" (1 row = 23 height -> caption list height)
        /// <summary>
        /// Items in the menu before this behavior added any. History is always inserted from this
        /// index on, and clearing removes everything past it.
        /// </summary>
        private int _originalMenuItemsCount;        // Original context menu items count

        private TextBox _textBox;                   // Textbox that we are attached to
        private ContextMenu _contextMenu;           // Our search history context menu

        private bool _searchSeparatorAdded = false;
        private bool _recentSearchesHeaderAddded = false;
        private bool _clearSearchesSeparatorAdded = false;

        private ICommand _SetSearchCommand;
        private ICommand _clearSearchesCommand;

        #endregion Private Members

        #region Behavior Overrides

        protected override void OnAttached()
        {
            // Attach our event handlers
            _textBox = AssociatedObject;
            _textBox.GotFocus += OnGotFocus;
            _textBox.KeyDown += OnKeyDown;
            _textBox.LostFocus += OnLostFocus;
        }

        /// <summary>
        /// Get our search history menu from here because when we attached we couldn't always find it. 
        /// </summary>
        private void OnGotFocus(object sender, RoutedEventArgs e)
        {
            if (_contextMenu == null)
            {
                // Found by name inside ParentUserControl, which must be set before the box gets
                // focus.
                var element = ParentUserControl.FindChildInVisualTree<System.Windows.Controls.Primitives.ToggleButton>(child => ((child as System.Windows.Controls.Primitives.ToggleButton).Name == NeverTranslateClass.NeverTranslate("SearchHistoryHost")));

                if (element != null)
                {
                    _contextMenu = element.ContextMenu;

                    if (_contextMenu != null)
                    {
                        // Captured only once, on the first successful lookup, so the menu must not
                        // gain other items before then.
                        _originalMenuItemsCount = _contextMenu.Items.Count;
                    }
                }
            }
        }

        private void OnLostFocus(object sender, RoutedEventArgs e)
        {
            Evaluate();
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                Evaluate();
            }
        }

        #endregion Behavior Overrides

        #region Private Methods

        /// <summary>
        /// Runs on Enter and on losing focus, so one search usually produces two calls. The
        /// duplicate check keeps a single entry and moves it to the top.
        /// </summary>
        private void Evaluate()
        {
            // Listen for focus out and use the contents of the text box
            if (_textBox == null || string.IsNullOrEmpty(_textBox.Text))
            {
                return;
            }

            // If the textbox text is in the history (already) we remove it before adding it at the top of the list
            if (IsTextBoxContentInMenu())
            {
                FindTextBoxContentInMenuAndRemove();
            }

            // Add searchable menu item
            var addedItem = AddMenuItem();
            // The header and Clear items are added after the first history item. The flags stop
            // them being added again until ClearSearches resets them.
            if (addedItem && !_recentSearchesHeaderAddded)
            {
                AddRecentSearchesHeader();
            }
            if (addedItem && !_clearSearchesSeparatorAdded)
            {
                AddClearSearchItem();
            }
        }

        /// <summary>
        /// Simple check for current user input text in the context menu history
        /// </summary>
        private bool IsTextBoxContentInMenu()
        {
            if (_textBox == null || _contextMenu == null)
            {
                return false;
            }

            foreach (var item in _contextMenu.Items)
            {
                if (string.Equals(GetTextFromMenuItemObject(item), _textBox.Text, StringComparison.CurrentCultureIgnoreCase))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Adds the searchable menu item 
        /// </summary>
        /// <returns>true: item added successfully: false: otherwise</returns>
        private bool AddMenuItem()
        {
            // Check textBox and context menu (search history)
            if (_textBox == null || _contextMenu == null)
            {
                return false;
            }

            // Max items allowed exceeded, remove the last one
            if (_contextMenu.Items.Count >= MaxMenuItemsAllowed())
            {
                _contextMenu.Items.RemoveAt((_contextMenu.Items.Count - _menuItemsAddedForClear) - 1);
            }

            // First added context menu item, add a separator (unless 'Clear' shows as only item, 'no history')
            if (ShouldInsertSeparator())
            {
                _contextMenu.Items.Insert(_originalMenuItemsCount, new Separator());
                _searchSeparatorAdded = true;
            }

            // Inserted at the top of the history, below the separator and header, so the newest
            // search appears first.
            _contextMenu.Items.Insert(GetInsertIndex(), GenerateSearchMenuItem());

            return true;
        }

        /// <summary>
        /// Adds the 'Recent Searches' header
        /// </summary>
        /// <returns>true: item added successfully: false: otherwise</returns>
        private bool AddRecentSearchesHeader()
        {
            // Check context menu (search history)
            if (_contextMenu == null)
            {
                return false;
            }

            _contextMenu.Items.Insert(GetInsertIndex(), GenerateRecentSearchesHeader());
            _recentSearchesHeaderAddded = true;

            return true;
        }

        private bool AddClearSearchItem()
        {
            // Check context menu (search history)
            if (_contextMenu == null)
            {
                return false;
            }

            _contextMenu.Items.Insert(_contextMenu.Items.Count, new Separator());
            _contextMenu.Items.Insert(_contextMenu.Items.Count, GenerateClearSearchesMenuItem());
            _clearSearchesSeparatorAdded = true;

            return true;
        }

        /// <summary>
        /// Checks if we should include a separator, ie. when no history, just 'clear' menu item
        /// </summary>
        private bool ShouldInsertSeparator()
        {
            // True only when no history items have been added yet and the menu had items of its
            // own.
            return ((_contextMenu.Items.Count - _originalMenuItemsCount) == 0 && _originalMenuItemsCount > 0);
        }

        /// <summary>
        /// Max items allowed is list height / row height
        /// </summary>
        /// <returns>Max searchBox menu items combined: history + separator (if added) + 'clear all'</returns>
        private int MaxMenuItemsAllowed()
        {
            return _searchSeparatorAdded
                ? _maxHistoryMenuItemsAllowed + _originalMenuItemsCount + 1 // Add one for the separator
                : _maxHistoryMenuItemsAllowed + _originalMenuItemsCount;
        }

        /// <summary>
        /// Figure out where to insert our search history item, after separator but before 'Clear' menu
        /// </summary>
        /// <returns>The index where we want to insert a new menu item</returns>
        private int GetInsertIndex()
        {
            // Layout: original items, optional separator, optional header, then history. The index
            // skips whichever of these exist.
            var searchMenuIndex = _originalMenuItemsCount;

            if (_searchSeparatorAdded)
            {
                searchMenuIndex++;
            }

            if (_recentSearchesHeaderAddded)
            {
                searchMenuIndex++;
            }

            return searchMenuIndex;
        }

        /// <summary>
        /// Finds the textbox's content (if it exists) in the menu and removes it. This allows us to add it to the top of the list.
        /// </summary>
        private void FindTextBoxContentInMenuAndRemove()
        {
            // Check textBox and context menu (search history)
            if (_textBox == null || _contextMenu == null)
            {
                return;
            }

            // Starts above the trailing separator and "Clear" and walks backwards, so removal does
            // not shift items not yet visited.
            for (var i = _contextMenu.Items.Count - _menuItemsAddedForClear - 1; i >= 0; i--)
            {
                object item = _contextMenu.Items.GetItemAt(i);

                // Only items whose header is a TextBlock match, so the header, separators and
                // original items are never removed here.
                if (string.Equals(GetTextFromMenuItemObject(item), _textBox.Text, StringComparison.CurrentCultureIgnoreCase))
                {
                    _contextMenu.Items.Remove(item);
                }
            }
        }

        /// <summary>
        /// Generates a 'Searchable' MenuItem which will have the search text displayed and when clicked will populate the textbox with the text and initiate a search.
        /// </summary>
        /// <returns>New menu item for search history</returns>
        private MenuItem GenerateSearchMenuItem()
        {
            // Check textBox and context menu (search history)
            if (_textBox == null || _contextMenu == null)
            {
                return null;
            }

            var searchText = _textBox.Text;

            // Our header will be a TextBlock with the search text (for trimming too)
            var textBlock = new TextBlock
            {
                Text = searchText,
                TextTrimming = TextTrimming.WordEllipsis
            };

            // Our menu item for the searched text
            var searchMenuItem = new MenuItem
            {
                Header = textBlock,
                Command = SetSearchCommand,
                CommandParameter = searchText,
                Style = Application.Current.Resources[NeverTranslateClass.NeverTranslate("MenuItemStyle")] as Style,
                MaxWidth = _textBox.ActualWidth - 40 // Full width except icon+padding
            };

            return searchMenuItem;
        }

        private MenuItem GenerateRecentSearchesHeader()
        {
            if (_contextMenu == null)
            {
                return null;
            }

            // Our disabled header above the recent searches
            var recentSearchesMenuItem = new MenuItem
            {
                Header = Resources.IDS_SearchBoxMenu_RecentSearchesHeader,
                Command = ClearSearchesCommand,
                Style = Application.Current.Resources[NeverTranslateClass.NeverTranslate("MenuItemStyle")] as Style,
                IsEnabled = false
            };

            return recentSearchesMenuItem;
        }

        private MenuItem GenerateClearSearchesMenuItem()
        {
            if (_contextMenu == null)
            {
                return null;
            }

            // Our menu item to clear the search list
            var clearSearchesMenuItem = new MenuItem
            {
                Header = Resources.IDS_SearchBoxMenu_ClearSearches,
                Command = ClearSearchesCommand,
                Style = Application.Current.Resources[NeverTranslateClass.NeverTranslate("MenuItemStyle")] as Style
            };

            return clearSearchesMenuItem;
        }

        /// <summary>
        /// Gets a string from the context MenuItem Header property which is assumed to be a textblock with text
        /// </summary>
        /// <param name="item">Context menu item</param>
        /// <returns>String from a MenuItem's Header as a TextBlock</returns>
        private string GetTextFromMenuItemObject(object item)
        {
            // Returns null for anything other than a MenuItem whose header is a TextBlock. The
            // header items use string headers, so they never match.
            return (item as MenuItem)?.Header is TextBlock textblock ? textblock.Text : null;
        }

        #endregion Private Methods

        #region Public Methods + Commands

        public ICommand SetSearchCommand
        {
            get
            {
                return _SetSearchCommand ??
                    (_SetSearchCommand = new RelayCommand<string>(param => SetSearch(param), paramUnusused => true));
            }
        }

        /// <summary>
        /// When selecting a text from our history, set that text in our search box and place the cursor at the end
        /// </summary>
        /// <param name="searchText"></param>
        private void SetSearch(string searchText)
        {
            if (_textBox == null)
            {
                return;
            }

            _textBox.Text = searchText;
            // Caret goes to the end so typing continues after the recalled text.
            _textBox.CaretIndex = _textBox.Text.Length;
        }

        public ICommand ClearSearchesCommand
        {
            get
            {
                return _clearSearchesCommand ??
                    (_clearSearchesCommand = new RelayCommand(ClearSearches));
            }
        }

        private void ClearSearches()
        {
            // Check textBox and context menu (search history)
            if (_contextMenu == null)
            {
                return;
            }

            // Get the total number of search items added/exist
            int totalMenuItemsCount = _contextMenu.Items.Count;

            // Process each menu existing separately from the original items because of corner case:
            // - First search always adds a separator unless none exist so no need to check what we added separately.
            for (var i = _originalMenuItemsCount; i < totalMenuItemsCount; i++)
            {
                _contextMenu.Items.RemoveAt(_originalMenuItemsCount);
            }

            // After clearing, reset some trackers
            _searchSeparatorAdded = false;
            _clearSearchesSeparatorAdded = false;
            _recentSearchesHeaderAddded = false;
        }

        #endregion Public Methods + Commands

    }
}
