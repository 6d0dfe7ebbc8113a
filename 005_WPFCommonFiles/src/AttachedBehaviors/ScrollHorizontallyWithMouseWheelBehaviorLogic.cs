/*
 * Holds the wheel-to-horizontal scrolling rule apart from WPF controls, working only through
 * IScrollViewer and IKeyboard. It returns whether it scrolled, so the caller can decide whether to
 * mark the event handled.
 */
using System;
using System.Windows.Input;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Wrappers;

namespace WPFCommonFiles.AttachedBehaviors
{
   public class ScrollHorizontallyWithMouseWheelBehaviorLogic
   {
      private readonly IScrollViewer _scrollViewer;
      private readonly IKeyboard _keyboard;

      public ScrollHorizontallyWithMouseWheelBehaviorLogic(IScrollViewer scrollViewer, IKeyboard keyboard)
      {
         _scrollViewer = scrollViewer ?? throw new ArgumentNullException(nameof(scrollViewer));
         _keyboard = keyboard ?? throw new ArgumentNullException(nameof(keyboard));
      }

      public bool TranslateVerticalScrollToHorizontal(int delta, bool requiresShiftKey)
      {
         // Bit test, so Shift counts as pressed even when other modifier keys are held too.
         var isShiftPressed = (_keyboard.GetModifiers & ModifierKeys.Shift) != 0;
         if (requiresShiftKey && !isShiftPressed)
         {
            // Returning false leaves the event unhandled, so the normal vertical scroll happens.
            return false;
         }

         // Example: offset 300 and delta 120 (wheel up) gives 180, scrolling left; delta -120
         // gives 420, scrolling right.
         _scrollViewer.ScrollToHorizontalOffset(_scrollViewer.HorizontalOffset - delta);
         return true;
      }
   }
}
