using System;

namespace Identity.Product.UI
{
    public static class Helpers
    {
        /// <summary>
        /// Whether the text typed in key entry may be submitted now: any key may (the licence
        /// engine decides on it), the trial reset word only once the trial has run out and was
        /// never extended.
        /// </summary>
        public static bool CanExtendTrialNow(string text, int daysRemaining, bool isExtendedTrial)
        {
            if (!string.Equals(text?.Trim(), Constants.TrialExtensionText, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            return daysRemaining <= 0 && !isExtendedTrial;
        }
    }
}
