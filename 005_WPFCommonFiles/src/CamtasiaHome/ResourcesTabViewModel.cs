/*
 * Backs a home-screen support tab. Three lazily created commands each forward to one launch method
 * on the injected URL launcher gate, and switching to the tab reports an analytics event. Both
 * dependencies are required at construction, so later calls never check them for null. The badge
 * flag is always false, the title comes from string resources, and the automation id is passed
 * through NeverTranslateClass.
 */
using InteropDependencies.ExternalWebAccess;
using WPFCommonFiles.Analytics;
using NeverTranslateNS;
using Prism.Commands;
using Prism.Mvvm;
using System;
using System.Windows.Input;

namespace WPFCommonFiles.CamtasiaHome
{
	public class ResourcesTabViewModel : BindableBase, ICamtasiaHomeTab
	{
		private readonly IUrlLauncherGate _urlLauncherGate;
		private readonly IHomeAnalyticsEventTracker _homeAnalyticsEventTracker;
		private ICommand _launchOnlineHelpCommand;
		private ICommand _launchTechSupportCommand;
		private ICommand _launchKeyboardShortcutsPosterCommand;

		public ResourcesTabViewModel(IUrlLauncherGate urlLauncherGate, IHomeAnalyticsEventTracker homeAnalyticsEventTracker)
		{
			// A null dependency fails here rather than at the first command or tab switch.
			_urlLauncherGate = urlLauncherGate ?? throw new ArgumentNullException(nameof(urlLauncherGate));
			_homeAnalyticsEventTracker = homeAnalyticsEventTracker ?? throw new ArgumentNullException(nameof(homeAnalyticsEventTracker));
		}

		public bool IsBadgeVisible => false;
		public string Title => WPFElementsRes.Properties.Resources.IDS_Home_Support;
		public string AutomationId => NeverTranslateClass.NeverTranslate("t-Home_ResourcesTab");
		/// <summary>
		/// The command is created on first read and that same instance is returned afterwards, so
		/// bindings keep a stable object.
		/// </summary>
		public ICommand LaunchOnlineHelpCommand => _launchOnlineHelpCommand ?? (_launchOnlineHelpCommand = new DelegateCommand(LaunchOnlineHelp));
		private void LaunchOnlineHelp()
		{
			_urlLauncherGate.LaunchOnlineHelp(HelpTopics.Homepage);
		}

		public ICommand LaunchTechSupportCommand => _launchTechSupportCommand ?? (_launchTechSupportCommand = new DelegateCommand(LaunchTechSupport));
		private void LaunchTechSupport()
		{
			_urlLauncherGate.LaunchSupport();
		}

		public ICommand LaunchKeyboardShortcutsPosterCommand => _launchKeyboardShortcutsPosterCommand ?? (_launchKeyboardShortcutsPosterCommand = new DelegateCommand(LaunchKeyboardShortcutsPoster));

		public HomeTabID ID => HomeTabID.Support;

		private void LaunchKeyboardShortcutsPoster()
		{
			_urlLauncherGate.LaunchKeyboardShortcutsPoster();
		}

		public void OnSwitchingToTab()
		{
			_homeAnalyticsEventTracker.SwitchedToHelpTab();
		}
	}
}
