using System;
using System.Text;


namespace WPFSharedFiles.Helpers
{
   public static class StringHelper
   {
      /// <summary>
      /// Decodes a UTF-8 string
      /// </summary>
      /// <param name="buffer">The buffer to decode</param>
      /// <returns>The sub string up to the first NULL value in the byte buffer</returns>
      public static string DecodeUtf8(byte[] buffer)
      {
         if (buffer == null)
         {
            return string.Empty;
         }

         // The bytes are treated as a zero-terminated buffer: everything after the first zero byte
         // is ignored.
         var nulPos = Array.IndexOf(buffer, (byte)0);

         if (nulPos < 0)
         {
            // Without a terminator the whole buffer is decoded, so for example an empty array
            // gives an empty string.
            nulPos = buffer.Length;
         }

         return Encoding.UTF8.GetString(buffer, 0, nulPos);
      }
   }
}
