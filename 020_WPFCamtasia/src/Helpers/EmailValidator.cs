/*
 * Reports whether a string parses as a mail address both as given and after removing what
 * NeverTranslate returns; any exception, including from null input, yields false.
 */
using System;
using System.Net.Mail;
using NeverTranslateNS;

namespace WPFCamtasia.Helpers
{
    public static class EmailValidator
    {
        public static bool IsValid(string email)
        {
            try
            {
                _ = new MailAddress(email);
                email = email.Replace(NeverTranslateClass.NeverTranslate(" "), string.Empty);
                _ = new MailAddress(email);
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
