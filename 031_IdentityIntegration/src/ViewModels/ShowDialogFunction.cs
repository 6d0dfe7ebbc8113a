/*
 * Delegate type for showing a message together with an image.
 */
using WPFCommonFiles.DataTypes;

namespace IdentityIntegration.ViewModels
{
	public delegate void ShowDialogFunction(string message, MessageBoxContentImage image);
}
