/*
 * Plain label set for web destinations, kept in alphabetical order, with no address data of its
 * own.
 */
namespace InteropDependencies.ExternalWebAccess
{
    /// <summary>
    /// The web destinations whose addresses the engine resolves through its redirect service.
    /// </summary>
    public enum UrlLauncherTarget
    {
        /// <summary>
        /// Values are implicit, so AccountSignedInNoAuthCode is 0 and the value of any unset field.
        /// Inserting a name to keep alphabetical order renumbers every name after it, which matters
        /// wherever the number itself is stored or sent.
        /// </summary>
        AccountSignedInNoAuthCode,
        AgenticAiWorkflowTrialExpired,
        Agents,
        AssetServiceAssetAccess,
        Audiate,
        AudiateDownload,
        AudiateGenerateScript,
        CamtasiaOnline,
        FeaturedAssets,
        FreeAssets,
        LearnTab,
        MissingLicenseEmail,
        OfflineActivationLearnMore,
        PremiumAssets,
        PreviousVersionDownload,
        QuickStartGuide,
        RegisteredTutorialsCarousel,
        RegistrationHardLimitReached,
        RegistrationSoftLimitExceeded,
        RegistrationSoftLimitReached,
        RegistrationVersionTooLow,
        ShotList,
        SignInSsoWindow,
        SignOut,
        SystemClockInaccurateLearnMore,
        UnregisteredTutorialsCarousel,
        UpgradeCenter,
        WeblibraryAudiateDownloadDialogRedirect,
        WelcomeWindowTutorialsRegistered,
        WelcomeWindowTutorialsUnregistered
    }
}
