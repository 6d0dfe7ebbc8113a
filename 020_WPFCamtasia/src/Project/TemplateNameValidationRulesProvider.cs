/*
 * Supplies the validation rules for template names: one rule that rejects characters not allowed
 * in file names, with its localized error text. The list is built once by a static initializer,
 * and every access returns that same instance.
 */
using System.Windows.Controls;
using WPFCommonFiles.ValidationRules;
using WPFElementsRes.Properties;

namespace WPFCamtasia.Project
{
    using System.Collections.Generic;
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static class TemplateNameValidationRulesProvider
    {
        public static IEnumerable<ValidationRule> TemplateNameValidationRules { get; } = new List<ValidationRule>()
            {
                new ContainsValidFilenameCharsValidationRule 
                { 
                    ErrorMessage =
                        new ErrorMessageContainer()
                        {
                            ErrorMessage = Resources.IDS_Validation_Invalid_Characters
                        }
                }
            };
    }
}
