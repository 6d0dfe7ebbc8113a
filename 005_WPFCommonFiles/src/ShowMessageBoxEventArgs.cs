/*
 * Event data for a message box: its text, message type and the tech-support link type.
 */
using System;
using WPFCommonFiles.DataTypes;

namespace WPFCommonFiles
{
   public class ShowMessageBoxEventArgs : EventArgs
   {
      public string Message { get; set; }
      public MessageBoxType MessageType { get; set; }
      public TechSupportLinkType SupportLinkType { get; set; }
   }
}
