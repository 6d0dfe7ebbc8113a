using ObsaDex.ExtensibilityFramework;
using ObsaDex.ExtensibilityFramework.Camtasia;
using WPFCommonFiles.Interfaces;

namespace WPFCamtasia.Features.ProductionSpeedTest
{
	/// <summary>
	/// The Production Speed Test feature.
	/// </summary>
	/// <remarks>
	/// This is our contribution to the democracy of dependency injection. All modules and views now have their own "state."
	/// Here in the feature, you will see the common elements of the modules.
	/// </remarks>
	public class ProductionSpeedTestFeature : CamtasiaFeature
	{
		/// <summary>
		/// This should only be used as a parameter for RegisterFeature().
		/// </summary>
		public const string FeatureName = "ProductionSpeedTest";
		private IFeatureSwitchAppContext _featureSwitchContext;
		private IEditorInterop _editorInterop;
		private IFeatureModule[] _featureModules;
		private WPFCommonViewModel.Command.RelayCommand _runProductionSpeedTest;

		/// <summary>
		/// Gets the modules of the feature.
		/// </summary>
		public override System.Collections.Generic.IEnumerable<IFeatureModule> GetModules()
		{
			return _featureModules;
		}

	
		/// <summary>
		/// Performs most of the initial setup work.
		/// </summary>
		public override void Initialize(IAppContextProvider appContextProvider)
		{
			// This method must run before GetModules, IsEnabled or the command are used, because
			// every field is assigned only here.
			base.Initialize(appContextProvider);
			_editorInterop = appContextProvider.GetContext<IEditorInterop>();
			// The lambda reads _editorInterop when the command runs, not when it is created.
			_runProductionSpeedTest = new WPFCommonViewModel.Command.RelayCommand(() => _editorInterop.ProductionSpeedTest());
			// Modules are built once here; GetModules returns null until Initialize has run.
			_featureModules = new IFeatureModule[]
			{
				new ProductionSpeedTestHelpMenuModule(_runProductionSpeedTest),
			};

			//Register for feature switch
			_featureSwitchContext = appContextProvider.GetContext<IFeatureSwitchAppContext>();
			// The same FeatureName constant is used here and in IsEnabled, so the switch is
			// registered and queried under one key.
			_featureSwitchContext.RegisterFeature(FeatureName, false);
		}

		/// <summary>
		/// Checks if the feature is enabled.
		/// </summary>
		/// <returns>True if enabled, false if not.</returns>
		public override bool IsEnabled
		{
			get { return _featureSwitchContext.IsFeatureEnabled(FeatureName); }
		}


		/// <summary>
		/// Gets the name of the feature.
		/// </summary>
		public override string Name
		{
			get { return FeatureName; }
		}
	}
}
