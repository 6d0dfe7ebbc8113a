/*
 * Event data that carries one in-product message, set at construction and read-only afterwards.
 */
using System;

namespace WPFCommonFiles.Notifications
{
   public class InProductMessageReceivedEventArgs : EventArgs
   {
      public IInProductMessage Message { get; }

      public InProductMessageReceivedEventArgs(IInProductMessage message)
      {
         Message = message;
      }
   }
}
