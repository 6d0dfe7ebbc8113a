/*
 * Event data for hotspot settings: pause at end, jump type, jump URL, new-tab choice, jump time
 * and the marker involved.
 */
using System;
using InteropDependencies.PropertiesPanel;
using WPFCommonFiles.DataTypes;

namespace WPFCommonFiles
{
   public class HotspotEventArgs : EventArgs
   {
      /// <summary>
      /// Nullable, so it can also be null as well as true or false.
      /// </summary>
      public bool? HotspotPauseAtEnd { get; set; }
      public HotspotJumpTypes HotspotJumpType { get; set; }
      public string HotspotJumpURL { get; set; }
      public bool? HotspotOpenInNewTab { get; set; }
      public long HotspotJumpTime { get; set; }
      public Marker CurrentMarker { get; set; }
   }
}
