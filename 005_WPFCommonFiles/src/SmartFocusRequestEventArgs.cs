/*
 * Event data carrying the smart-focus option being requested.
 */
using System;
using WPFCommonFiles.DataTypes;
using SmartFocusOption = InteropDependencies.Animations.SmartFocusOption;

namespace WPFCommonFiles
{
   public class SmartFocusRequestEventArgs : EventArgs
   {
      public SmartFocusOption Option { get; set; }
   }
}
