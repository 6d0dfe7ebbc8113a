using System;
using System.Collections.Generic;
using InteropDependencies.Model;
using InteropDependencies.PropertiesPanel;

namespace WPFCommonFiles
{
   /// <summary>
   /// Plain EventArgs, unlike TransitionSelectionChangedEventArgs, so it carries no track or media
   /// ids.
   /// </summary>
   public class TransitionSelectionArgs : EventArgs
   {
      public bool TransitionSelected { get; set; }
      public string TransitionName { get; set; }
      public bool? UseTrimmedContent { get; set; } // Can be null if more than 1 transition selected
      public bool? IsReversed { get; set; } // Can be null if more than 1 transition selected
      public bool ShowUseTrimmedContentCheckBox { get; set; }
      public bool IsBypassed { get; set; }
      public List<DynamicProperty> AttributeValues { get; } = new List<DynamicProperty>();
   }
}
