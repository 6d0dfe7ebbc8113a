using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Controls;

namespace WPFCommonControls.ValidationRules
{
    /// <summary>
    /// Rejects a name that is already taken. Names are compared without surrounding white space and
    /// without regard to case, as file names are.
    /// </summary>
    public class CollisionValidationRule : ValidationRule
    {
        /// <summary>
        /// The names already in use; null means none.
        /// </summary>
        public IEnumerable<string> CollisionNames { get; set; }

        /// <summary>
        /// The error content returned for a colliding name.
        /// </summary>
        public string ErrorMessage { get; set; }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            string name = (value as string ?? string.Empty).Trim();
            bool collides = CollisionNames != null
                && CollisionNames.Any(existing => string.Equals(existing?.Trim(), name, StringComparison.OrdinalIgnoreCase));

            return collides ? new ValidationResult(false, ErrorMessage) : ValidationResult.ValidResult;
        }
    }
}
