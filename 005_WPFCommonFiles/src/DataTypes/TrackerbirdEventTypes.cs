namespace WPFCommonFiles.DataTypes {
	/// <summary>
	/// This enum is used to track our users
	/// </summary>
	public enum TrackerbirdEventTypes {
		/// <summary> Value when the event is unknown </summary>
		UnknownEvent,
		/// <summary> User imported a Zipped Project </summary>
		ImportZippedProject,
		/// <summary> User imported a Zipped Project from Mac </summary>
		ImportZippedProject_FromMac,
		/// <summary> User imported a Zipped Project from Windows </summary>
		ImportZippedProject_FromWindows,
		/// <summary> User imported a Zipped Project from an Unknown Source </summary>
		ImportZippedProject_UnknownSource,
		/// <summary> User opened the Effects Drawer </summary>
		OpenEffectsDrawer,
		/// <summary> User applied a drifting behavior </summary>
		AddedDriftingBehavior,
		/// <summary> User applied an explode behavior </summary>
		AddedExplodeBehavior,
		/// <summary> User applied a fade behavior </summary>
		AddedFadeBehavior,
		/// <summary> User applied a fly in behavior </summary>
		AddedFlyInBehavior,
		/// <summary> User applied a jump behavior </summary>
		AddedJumpAndFallBehavior,
		/// <summary> User applied a pop up behavior </summary>
		AddedPopUpBehavior,
		/// <summary> User applied a pulsating behavior </summary>
		AddedPulsatingBehavior,
		/// <summary> User applied a reveal behavior </summary>
		AddedRevealBehavior,
		/// <summary> User applied a scale behavior </summary>
		AddedScaleBehavior,
		/// <summary> User applied a shifting behavior </summary>
		AddedShiftingBehavior,
		/// <summary> User applied a sliding behavior </summary>
		AddedSlidingBehavior,
		/// <summary> User removed a behavior </summary>
		RemovedBehavior,
		/// <summary> User opened Behaviors Tool </summary>
		SwitchedToBehaviorsTool,
		/// <summary> User opened the Behaviors tab of Properties Pane </summary>
		OpenedBehaviorsPropertiesTab,
		/// <summary> User apply a behavior to a slide </summary>
		ProducedBehaviorCount,
		/// <summary> A total number of behaviors applied per slide </summary>
		ProducedBehaviorPerMediaCount,
		/// <summary> User modified properties for all ingoing behaviors at the same time </summary>
		EditedMultipleBehaviorsAtOnce,
		/// <summary>
		/// Events from here to OutBehaviorType carry no summaries; keep their order, since
		/// appending rather than inserting keeps existing numeric values unchanged.
		/// </summary>
		InBehaviorStyleChanged,
		DuringBehaviorStyleChanged,
		OutBehaviorStyleChanged,
		BehaviorStyleSetToNone,
		BehaviorTypePropertyChanged,
		BehaviorMovementPropertyChanged,
		BehaviorDirectionPropertyChanged,
		BehaviorLoopNumberPropertyChanged,
		BehaviorOtherPropertiesChanged,
		NumberOfTextLinesOnACalloutWithBehavior,
		InBehaviorType,
		DuringBehaviorType,
		OutBehaviorType,

		/// <summary> A significant use of windows toasts </summary>
		SupportsWindowsToasts,

		/// <summary>
		/// New values go at the end; the implicit numbering means inserting in the middle shifts
		/// every later value sent to the tracker.
		/// </summary>
		MarketingMessageDismissed,

        /// <summary> A device frame count applied to a slide </summary>
        ProducedDeviceFrameCount,

        /// <summary> A device frame that doesn’t have default settings for scaling (115%), 3D rotation (-2), pan (-3) and opacity (0) applied to a slide </summary>
        ProducedNonDefaultDeviceFrame,

        /// <summary> A non default device frame with any zoom/pan or opacity animation on it </summary>
        ProducedDeviceFrameWithZoomPanOrOpacityAnimation,

        /// <summary> The expected usage based on the number of device frames applied to the slide </summary>
        /// <remarks>Formerly known as DeviceFramesMoreThanMediaFilesCount</remarks>
        ProducedDeviceFrameUsageAssumptionCase1,

		/// <summary> The event fired when the .libzip gets imported </summary>
		ImportLibzip,

		/// <summary> The event fired when the .libzip gets exported </summary>
		ExportLibzip,

		/// <summary> The event fired when the Theme gets created </summary>
		ThemeCreated,

		/// <summary> The event fired when the Theme gets changed </summary>
		ThemeLogoChanged,

		/// <summary> The event fired when the Theme gets applied </summary>
		ThemeApplied,

		/// <summary> The event fired when the Theme gets imported </summary>
		ThemeImported,

		/// <summary> The event fired when the Theme gets exported </summary>
		ThemeExported,

		/// <summary> The event fired when a downloaded asset is added </summary>
		DownloadedAssetAdded,

		/// <summary> The event fired when there is a problem with a downloaded asset </summary>
		DownloadedAssetFailed,

		/// <summary> The event fired when a downloaded asset is used on a slide </summary>
		DownloadedAssetUsed,

		/// <summary> The event fired when a downloaded asset is moved in the library tab </summary>
		DownloadedAssetMovedFromDownloadsLibrary,

		/// <summary> The event fired when the ATT is launched from the downloads popup </summary>
		LaunchedAssetStoreFromDownloadsPopup,

		/// <summary> The event fired when the ATT is launched from the main menu </summary>
		LaunchedAssetStoreFromMainMenu,

		/// <summary> The event fired when the ATT is launched from the downloads section of the Libraries dropdown </summary>
		LaunchedAssetStoreFromLibrariesDropdown,

		/// <summary> The event fired when the ATT is launched from the library tab </summary>
		LaunchedAssetStoreFromLibraryTab,

		/// <summary> The event fired when the "Learn more about sign in" link is clicked </summary>
		LaunchedLearnMoreFromSaveProjectDialog,

        /// <summary> The event fired when customer with key is not registered when attempting to go online and if they select to Upgrade </summary>
        SignInRequiredRegisteredWithKey,

        /// <summary> The event fired when customer is in a trial that has expired when attempting to go online and if they select to exit the application. </summary>
        SignInRequiredExitTrialExpired,

        /// <summary> The event fired when customer trys to go online for the 1st time when attempting to go online and if they select to exit the application. </summary>
        SignInRequiredExitNeverSignedIn,

        /// <summary> The event fired when customer trys to go online for the 1st time when attempting to go online and if they select to exit the application. </summary>
        SignInRequiredContinueTrial,

        /// <summary> The event fired when the trial dialog is shown when attempting to go online. </summary>
        SignInRequiredTrialDialogShown
    }
}
