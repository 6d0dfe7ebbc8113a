/*
 * Static redirect target strings, each set once at type initialization to the literal passed
 * through NeverTranslate, which returns it unchanged.
 */
namespace UI.Constants
{
    /// <summary>
    /// The fields are static readonly rather than const, so other assemblies read them at run time
    /// instead of copying the literal in at compile time.
    /// </summary>
    public static class RedirectConstants
    {
        public static readonly string LearnWhereToFindYourSoftwareKeyTarget = NeverTranslateNS.NeverTranslateClass.NeverTranslate("signinfindyourkey");
        public static readonly string GetMoreOutOfYourTrialTutorialTarget = NeverTranslateNS.NeverTranslateClass.NeverTranslate("signintrialhelp");
        public static readonly string RenewSubscriptionTarget = NeverTranslateNS.NeverTranslateClass.NeverTranslate("renewsubscription");
        public static readonly string TscLicenseKeyHelpTarget = NeverTranslateNS.NeverTranslateClass.NeverTranslate("tsclicensekeyhelp");
        public static readonly string LeaseExpiredHelpTarget = NeverTranslateNS.NeverTranslateClass.NeverTranslate("leaseexpiredhelp");
        public static readonly string ContactSupportTarget = NeverTranslateNS.NeverTranslateClass.NeverTranslate("tssupport");
        public static readonly string LicenseNetworkIssueHelp = NeverTranslateNS.NeverTranslateClass.NeverTranslate("licensenetworkissuehelp");
    }
}
