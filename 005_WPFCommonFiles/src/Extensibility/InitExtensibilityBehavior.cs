/*
 * Behavior that sets up the extensibility framework when the element it is attached to first
 * loads. Setup receives the feature provider, context list and plugin provider singletons, plus a
 * wrapper of the current app domain. The handler removes itself after running, so later Loaded
 * events do not repeat setup.
 */
using System.Windows;
using System.Windows.Interactivity;
using ObsaDex.ExtensibilityFramework.Composition;
using ObsaDex.ExtensibilityFramework.Camtasia;
using WPFCommonFiles.Wrappers;
using IAppDomain = SystemInterface.AppDomains.IAppDomain;

namespace WPFCommonFiles.Extensibility{
	public class InitExtensibilityBehavior : Behavior<FrameworkElement>{
		protected override void OnDetaching() {
			AssociatedObject.Loaded -= OnLoaded;
		}

		protected override void OnAttached() {
			AssociatedObject.Loaded += OnLoaded;
		}

		private void OnLoaded(object sender, RoutedEventArgs e) {
			_logic.SetupExtensibility(FeatureProvider.Instance, CamtasiaContextList.Instance, MEFPluginProvider.Instance, new CurrentAppDomainWrapper());
			AssociatedObject.Loaded -= OnLoaded;
		}

		private InitExtensibilityBehaviorLogic _logic = new InitExtensibilityBehaviorLogic(); 
	}
}
