/*
 * Event data wrapping a list of markers supplied by the caller.
 */
using System;
using System.Collections.Generic;
using InteropDependencies.PropertiesPanel;

namespace WPFCommonFiles
{
   public class MarkersEventArgs : EventArgs
   {
      /// <summary>
      /// The constructor replaces this initial empty list, so passing null leaves Markers null.
      /// </summary>
      public List<Marker> Markers { get; } = new List<Marker>();

      public MarkersEventArgs(List<Marker> markers)
      {
         Markers = markers;
      }
   }
}
