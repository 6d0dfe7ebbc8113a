namespace InteropDependencies.Registration
{
    /// <summary>
    /// The kind of licence the engine reports for this installation.
    /// </summary>
    public enum LicenseType
    {
        Invalid,
        NoLicense,
        Free,
        Trial,
        Paid,
        Subscription,
        Perpetual,
        PerpetualSubscription,
        PerpetualMaintenance,
        Maintenance,
        Miscellaneous,
        eTRIAL_LICENSE,
        eSINGLE_USER_LICENSE,
        eMULTI_USER_LICENSE,
        eACADEMIC_LICENSE
    }
}
