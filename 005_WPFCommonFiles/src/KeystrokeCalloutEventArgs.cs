/*
 * Event data for a keystroke callout: a key style and key text, each paired with its own
 * revertable flag.
 */
using System;
using WPFCommonFiles.DataTypes;

namespace WPFCommonFiles
{
   public class KeystrokeCalloutEventArgs : EventArgs
   {
      public KeystrokeStyle KeyStyle { get; set; }
      public bool IsShapeRevertable { get; set; }
      public string Key { get; set; }
      public bool IsKeyRevertable { get; set; }
   }
}
