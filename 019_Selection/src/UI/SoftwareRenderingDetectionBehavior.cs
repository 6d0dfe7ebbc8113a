/*
 * Decides once, when the window is initialised, whether to flag it for software rendering through
 * an inherited attached property. The flag is set when any probe fires: the registry setting that
 * disables hardware acceleration, a render tier below 2, software-only process rendering, a remote
 * desktop session, four or more monitors, or three or more monitors with more than one larger than
 * 1920x1200. ForceDisable also sets the flag, and ForceEnable clears it whatever the probes say.
 * RenderCapability.Tier keeps the tier in its upper 16 bits, hence the 2 << 16 comparison.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using Microsoft.Win32;
using Microsoft.Xaml.Behaviors;
using ObsaDex.WinForms;

namespace Selection.UI
{
  class SoftwareRenderingDetectionBehavior : Behavior<Window>
  {
    //For testing
    public static bool ForceDisable { get; set; } = false;
    /// <summary>
    /// Checked before ForceDisable, so it wins when both are set.
    /// </summary>
    public static bool ForceEnable { get; set; } = false;

    public static readonly DependencyProperty SoftwareRenderingProperty = DependencyProperty.RegisterAttached(
      "IsSoftwareRendering",
      typeof(bool),
      typeof(SoftwareRenderingDetectionBehavior),
      new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.Inherits | FrameworkPropertyMetadataOptions.AffectsRender));

    public static void SetIsSoftwareRendering(UIElement element, bool value)
    {
      element.SetValue(SoftwareRenderingProperty, value);
    }

    public static bool GetIsSoftwareRendering(UIElement element)
    {
      return (bool)element.GetValue(SoftwareRenderingProperty);
    }

    private void AssociatedObject_Initialized(object sender, EventArgs e)
    {
      // A missing key or value leaves disable null, TryParse fails and disabled stays 0, meaning
      // acceleration counts as enabled.
      var disable = Registry.CurrentUser
        .OpenSubKey(@"SOFTWARE\Microsoft\Avalon.Graphics")
        ?.GetValue("DisableHWAcceleration", 0)?.ToString();

      int.TryParse(disable, out int disabled);
      var hwaccelDisabled = disabled != 0;

      var remoteDesktop = RemoteDesktopDetection.IsRemoteDesktop();

      //Check if overall rendering tier is below 2
      var lowTier = RenderCapability.Tier < (2 << 16);

      //Check to see if WPF is running in a software rendering mode
      var lowProcMode = RenderOptions.ProcessRenderMode == RenderMode.SoftwareOnly;

      //Check for 4 or more monitors
      var clusterOfMonitorsLayout = ScreenHelper.GetNumberOfMonitors() >= 4;

      //Check for 3 or more monitors with more than one large screen
      var couldBeBadLayout = ScreenHelper.GetNumberOfMonitors() >= 3 &&
                             ScreenHelper.GetScreenBounds().Count(bounds => bounds.Width > 1920 || bounds.Height > 1200) > 1;

      // All probes have already run, but ForceEnable overrides their result.
      if (ForceEnable)
      {
        SetIsSoftwareRendering(AssociatedObject, false);
        return;
      }

      SetIsSoftwareRendering(AssociatedObject, ForceDisable || hwaccelDisabled || lowTier || lowProcMode || remoteDesktop || clusterOfMonitorsLayout || couldBeBadLayout);
    }

    protected override void OnAttached()
    {
      if (AssociatedObject == null)
      {
        return;
      }
      
      // Initialized fires before Loaded, so the flag is in place before the first render.
      AssociatedObject.Initialized += AssociatedObject_Initialized;
    }

    protected override void OnDetaching()
    {
      if (AssociatedObject == null)
      {
        return;
      }
      
      AssociatedObject.Initialized -= AssociatedObject_Initialized;
    }
  }
}
