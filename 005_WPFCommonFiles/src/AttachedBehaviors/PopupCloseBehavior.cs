/*
 * Closes the attached Popup for any mix of the flags in PopupClose: a mouse down on the popup, a
 * click on a Hyperlink found in its logical tree, a timer that restarts each time the popup opens,
 * or the placement target losing focus. OnAttached wires everything once, reading the flags,
 * TimerSeconds and PlacementTarget only at that moment. Each handler closes the popup by setting
 * IsOpen to false. When the target is a ComboBox, losing focus is ignored while the popup is
 * closed or while the ComboBox's own drop-down (its template part named PART_Popup) is open.
 */
using Microsoft.Xaml.Behaviors;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Threading;
using NeverTranslateNS;
using WPFCommonControls.ExtensionMethods;

namespace WPFCommonFiles.AttachedBehaviors
{
   public class PopupCloseBehavior : Behavior<Popup>
   {
      /// <summary>
      /// Tested bit by bit in OnAttached, so several close modes can be combined; the default None
      /// hooks no handler at all.
      /// </summary>
      public static readonly DependencyProperty PopupCloseProperty = DependencyProperty.Register("PopupClose", typeof(PopupCloseType), typeof(PopupCloseBehavior), new PropertyMetadata(PopupCloseType.None));
      public PopupCloseType PopupClose
      {
         get { return (PopupCloseType)GetValue(PopupCloseProperty); }
         set { SetValue(PopupCloseProperty, value); }
      }

      /// <summary>
      /// Read once in OnAttached to build the timer interval, so it must be set before attaching;
      /// the default is 10 seconds.
      /// </summary>
      public static readonly DependencyProperty TimerSecondsProperty = DependencyProperty.Register("TimerSeconds", typeof(double), typeof(PopupCloseBehavior), new PropertyMetadata(10.0));
      public double TimerSeconds
      {
         get { return (double)GetValue(TimerSecondsProperty); }
         set { SetValue(TimerSecondsProperty, value); }
      }

      private Popup _attachedElement;
      private DispatcherTimer _timer;
      private UIElement _placementTarget;

      protected override void OnAttached()
      {
         _attachedElement = AssociatedObject;
         // Stored so the focus handlers and the ComboBox check use the target in place at attach
         // time.
         _placementTarget = _attachedElement.PlacementTarget;

         if ((PopupClose & PopupCloseType.OnClick) == PopupCloseType.OnClick)
         {
            _attachedElement.MouseDown += OnClosePopup;
         }

         if ((PopupClose & PopupCloseType.OnHyperlinkClick) == PopupCloseType.OnHyperlinkClick)
         {
            // Only the single Hyperlink that this search returns gets the handler; if none is
            // found, the OnHyperlinkClick flag has no effect.
            Hyperlink hyperlink = _attachedElement.FindChildInLogicalTree<Hyperlink>();
            if (hyperlink != null)
            {
               hyperlink.Click += OnClosePopup;
            }
         }

         if ((PopupClose & PopupCloseType.OnTimer) == PopupCloseType.OnTimer)
         {
            _attachedElement.Opened += PopupOpened;
            _timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(TimerSeconds) };
            _timer.Tick += timer_Tick;
         }

         if ((PopupClose & PopupCloseType.OnTargetFocusLost) == PopupCloseType.OnTargetFocusLost)
         {
            // A ComboBox target takes focus-loss handlers that first check whether its own
            // drop-down is open, so the popup is not closed while that list is showing.
            if (_placementTarget is ComboBox)
            {
               // Both the logical and the keyboard focus events are hooked, so one focus change
               // can run the handler twice; closing an already closed popup changes nothing.
               _placementTarget.LostFocus += OnComboBoxLostFocus;
               _placementTarget.LostKeyboardFocus += OnComboBoxLostFocus;
            }
            else
            {
               _placementTarget.LostFocus += OnClosePopup;
               _placementTarget.LostKeyboardFocus += OnClosePopup;
            }
         }
      }

      private void OnClosePopup(object sender, RoutedEventArgs e)
      {
         _attachedElement.IsOpen = false;
      }

      private void PopupOpened(object sender, EventArgs e)
      {
         // Stopping before starting restarts the countdown, so each opening gets the full
         // interval.
         _timer.Stop();

         _timer.Start();
      }

      void timer_Tick(object sender, EventArgs e)
      {
         _attachedElement.IsOpen = false;

         // Stopping after the first tick makes the timer fire once per opening; PopupOpened starts
         // it again.
         _timer.Stop();
      }

      private bool IsComboBoxPopupMenuOpen()
      {
         if (!(_placementTarget is ComboBox))
         {
            return false;
         }

         // Looks in the ComboBox's visual tree for the Popup named PART_Popup, which holds its
         // drop-down list.
         Popup popupElement = _placementTarget.FindChildInVisualTree<Popup>(child => ((child as Popup)).Name == NeverTranslateClass.NeverTranslate("PART_Popup"));

         if (popupElement == null)
         {
            return false;
         }
         
         if (popupElement.IsOpen)
         {
            return true;
         }

         return false;
      }

      private void OnComboBoxLostFocus(object sender, RoutedEventArgs e)
      {
         // Nothing to do if this popup is already closed.
         if (!_attachedElement.IsOpen || !(_placementTarget is ComboBox))
         {
            return;
         }

         if (IsComboBoxPopupMenuOpen())
         {
            return;
         }

         _attachedElement.IsOpen = false;
      }
   }
}
