/*
 * Event data carrying an email address, set at construction and read-only afterward.
 */
using System;

namespace WPFCommonFiles.Identity
{
   public class SignedInEventArgs : EventArgs
   {
      public string EmailAddress { get; }

      public SignedInEventArgs(string emailAddress)
      {
         EmailAddress = emailAddress;
      }
   }
}
