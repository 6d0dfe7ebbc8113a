/*
 * Rejects a folder name whose trailing-whitespace-trimmed text has an asset folder extension,
 * returning the configured error message. A null or non-string value is checked as an empty name.
 */
using System.Globalization;
using System.Windows.Controls;
using WPFCommonFiles.ValidationRules;

namespace WPFCamtasia.Library
{
	public class AssetFolderExtensionValidationRule : ValidationRule
	{
		public override ValidationResult Validate(object value, CultureInfo cultureInfo)
		{
			var folderName = (value as string) ?? string.Empty;
			folderName = folderName.TrimEnd();
			if (LibraryHelper.HasAssetFolderExtension(folderName))
			{
				return new ValidationResult(false, ErrorMessage.ErrorMessage);
			}

			return new ValidationResult(true, null);
		}

		public ErrorMessageContainer ErrorMessage { get; set; } = new ErrorMessageContainer();
	}
}
