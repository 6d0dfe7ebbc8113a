/*
 * View model for an available upgrade. UpgradeText fills a resource format string with the product
 * name and a four-digit major version. Its command calls LaunchUpgradeAvailableLearnMore on the
 * injected gate. Both constructor arguments must be non-null.
 */
using System;
using Prism.Commands;
using WPFElementsRes.Properties;
using InteropDependencies.ExternalWebAccess;

namespace WPFCommonFiles.Updater
{
	public class AdvertiseUpgradeStateViewModel : UpdaterStateViewModelBase
	{
		private readonly IUrlLauncherGate _urlLauncherGate;
		private readonly Version _nextVersion;

		public AdvertiseUpgradeStateViewModel(Version nextVersion, IUrlLauncherGate urlLauncherGate)
		{
			_nextVersion = nextVersion ?? throw new ArgumentNullException(nameof(nextVersion));
			_urlLauncherGate = urlLauncherGate ?? throw new ArgumentNullException(nameof(urlLauncherGate));

			UpgradeAvailableLearnMoreCommand = new DelegateCommand(UpgradeAvailableLearnMore);
		}

		/// <summary>
		/// A major below 2000 gets 2000 added: 23 becomes 2023, while 2024 stays 2024.
		/// </summary>
		private int FourDigitMajor => _nextVersion.Major >= 2000 ? _nextVersion.Major : _nextVersion.Major + 2000;
		public string UpgradeText => string.Format(WPFElementsRes.Properties.Resources.IDS_Updater_MajorVersionUpgradeAvailable, "Camtasia", FourDigitMajor);

		public DelegateCommand UpgradeAvailableLearnMoreCommand { get; }

		private void UpgradeAvailableLearnMore()
		{
			_urlLauncherGate.LaunchUpgradeAvailableLearnMore();
		}
	}
}
