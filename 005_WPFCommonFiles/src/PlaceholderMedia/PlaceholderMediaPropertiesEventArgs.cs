/*
 * Event data reporting whether one or several placeholder media are selected, with a name and a
 * note.
 */
using System;

namespace WPFCommonFiles.PlaceholderMedia
{
   public class PlaceholderMediaPropertiesEventArgs : EventArgs
   {
      public bool PlaceholderMediaSelected { get; set; }
      public bool MultiplePlaceholderMediaSelected { get; set; }
      public string Name { get; set; }
      public string Note { get; set; }
   }
}
