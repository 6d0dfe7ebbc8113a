using System.Windows.Controls;
using WPFCommonControls.AttachedBehaviors;

namespace WPFCommonFiles.Onboarding;

/// <summary>
/// A specialized version of PopupStaysOpenOnClickBehavior
/// that accounts for existing onboarding tooltip behavior.
/// 
/// As originally implemented, onboarding tooltips do not close unless the popup loses focus
/// or a subsequent onboarding tooltip displays.
/// 
/// To preserve this "close-on-next-view," only treat a mouse click as closing this Popup if the
/// close was triggered by the mouse being over the associated ToolTip (new implementation).
/// 
/// At scene time, if the mouse clicks somewhere in the UI that would trigger us to call
/// ClosePopupIfNecessary, ask the base class to decide if we should not want to close.
/// If we want to close the popup because the mouse clicked on something other than
/// the Popup content, close the popup if the mouse is not currently over the
/// content of the popup.
/// </summary>
public class ToolTipPopupStaysOpenBehavior : PopupStaysOpenOnClickBehavior
{
   /// <summary>
   /// For a TooltipPopup this checks the popup's own hover state. For any other popup it uses the
   /// attached object's IsMouseOver.
   /// </summary>
   private bool IsMouseOverAttachedPopup()
   {
      if (AssociatedObject is not UI.TooltipPopup tooltipPopup)
      {
         return AssociatedObject.IsMouseOver;
      }

      return tooltipPopup.IsMouseOver;
   }

   /// <summary>
   /// Close the attached popup if it should not stay open.
   /// </summary>
   /// <param name="forceClose">True to close the popup regardless.</param>
   protected override void ClosePopupIfNecessary(bool forceClose)
   {
      if (AssociatedObject is not UI.TooltipPopup)
      {
         base.ClosePopupIfNecessary(forceClose);
         return;
      }

      // For a TooltipPopup, forceClose is ignored. The popup closes only when it isn't pinned open
      // and the mouse is not over it.
      if (!PopupShouldStayOpen && !IsMouseOverAttachedPopup())
      {
         ClosePopup();
      }
   }

   private void ClosePopup()
   {
      AssociatedObject.IsOpen = false;
   }
}
