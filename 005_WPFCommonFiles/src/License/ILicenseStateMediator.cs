using System;

namespace WPFCommonFiles.License
{
	/// <summary>
	/// Tells listeners that the licence state has changed, so they can read the licence info again.
	/// </summary>
	public interface ILicenseStateMediator
	{
		event EventHandler LicenseStateChanged;
	}
}
