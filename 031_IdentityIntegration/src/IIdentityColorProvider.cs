/*
 * Contract supplying the named colors used to tint identity screens.
 */
using System.Windows.Media;

namespace IdentityIntegration
{
	public interface IIdentityColorProvider
	{
		Color CamtasiaColor { get; }
		Color CamtasiaDarkColor { get; }
		Color CamtasiaBrightColor { get; }
		Color TextColor { get; }
		Color TextBrightColor { get; }
	}
}
