/*
 * Fills a MenuItem's InputGestureText or a TextBlock's Text with the display string of the
 * shortcut named by the attached CommandID. Changing CommandID away from None registers a weak
 * Loaded handler. Each Loaded event then looks the shortcut up through
 * ShortcutProviderAccess.ShortcutProvider and writes its display string, or an empty string when
 * none is found.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using WPFCommonFiles.Shortcuts;
using NeverTranslateNS;

namespace WPFCommonFiles.AttachedProperties
{
    public class ShortcutText : DependencyObject
    {
        public static readonly DependencyProperty CommandIDProperty =
        DependencyProperty.RegisterAttached(NeverTranslateClass.NeverTranslate("CommandID"), typeof(ShortcutCommandID), typeof(ShortcutText), new PropertyMetadata(ShortcutCommandID.None, OnCommandIDChanged));

        public static void SetCommandID(UIElement element, ShortcutCommandID value)
        {
            element.SetValue(CommandIDProperty, value);
        }

        public static ShortcutCommandID GetCommandID(UIElement element)
        {
            return (ShortcutCommandID)element.GetValue(CommandIDProperty);
        }

        private static void OnCommandIDChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Only a change away from None subscribes. A later change between two IDs reuses the
            // existing handler, which reads the current ID on the next Loaded, and setting the
            // value back to None leaves the handler in place.
            if(((ShortcutCommandID)e.OldValue) != ShortcutCommandID.None)
            {
                return;
            }

            if (d is MenuItem menuItem)
            {
                // WeakEventManager holds the element weakly, so this static subscription does not
                // by itself keep the element alive.
                WeakEventManager<MenuItem, RoutedEventArgs>.AddHandler(menuItem, "Loaded", MenuItem_Loaded);
            }
            else if (d is TextBlock textBlock)
            {
                WeakEventManager<TextBlock, RoutedEventArgs>.AddHandler(textBlock, "Loaded", TextBlock_Loaded);
            }
            else
            {
                // Any other element type throws as soon as CommandID first changes from None.
                throw new NotSupportedException();
            }
        }

        private static void TextBlock_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as TextBlock).Text = GetShortcutString(GetCommandID(sender as TextBlock));
        }

        private static void MenuItem_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as MenuItem).InputGestureText = GetShortcutString(GetCommandID(sender as MenuItem));
        }

        private static string GetShortcutString(ShortcutCommandID shortcutID)
        {
            var shortcutVM = ShortcutProviderAccess.ShortcutProvider.GetShortcutViewModelByID(shortcutID);
            return shortcutVM != null ? shortcutVM.DisplayString : string.Empty;
        }
    }
}
