/*
 * Event data naming which kind of context menu to show.
 */
using System;
using WPFCommonFiles.DataTypes;

namespace WPFCommonFiles
{
   public class ShowContextMenuEventArgs : EventArgs
   {
      public ContextMenuType MenuChoice { get; set; }
   }
}
