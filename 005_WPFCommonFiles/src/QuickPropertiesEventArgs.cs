/*
 * Event data reporting whether one or several media with quick properties are selected, plus the
 * list of those properties.
 */
using System;
using System.Collections.Generic;
using InteropDependencies.QuickProperties;

namespace WPFCommonFiles
{
   public class QuickPropertiesEventArgs : EventArgs
   {
      public bool MediaWithQuickPropertiesSelected { get; set; }
      public bool MultipleQuickPropertyMediaSelected { get; set; }
      public List<BaseQuickProperty> QuickProperties { get; set; }
   }
}
