/*
 * Event data carrying the URL for a quiz preview window as text.
 */
using System;

namespace WPFCommonFiles
{
   public class ShowQuizPreviewWndEventArgs : EventArgs
   {
      public string strURL { get; set; }
   }
}
