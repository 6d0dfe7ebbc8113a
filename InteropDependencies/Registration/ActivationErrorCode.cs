namespace InteropDependencies.Registration
{
    /// <summary>
    /// Result code of a licence activation call, as the engine reports it. Zero and positive values
    /// mean the licence is active (positive ones carry a warning); negative values are failures.
    /// Members that name the same condition share one value.
    /// </summary>
    public enum ActivationErrorCode
    {
        Success = 0,
        ErrORSuccess = Success,
        ErrLicenseysValidated = 1,
        RegistrationSoftLimitReached = 2,
        SoftLimitReached = RegistrationSoftLimitReached,
        RegistrationSoftLimitExceeded = 3,
        SoftLimitExceeded = RegistrationSoftLimitExceeded,

        InternalError = -1,
        RequestFailed = InternalError,
        InvalidActivationKey = -2,
        InvalidRegistrationKey = -3,
        ErrInvalidArgument = -4,
        HostUnreachable = -5,
        HostServerUnreachable = HostUnreachable,
        SystemClockInaccurate = -6,
        InvalidSystemClock = SystemClockInaccurate,
        LicenseVersionTooLow = -7,
        LicenseMetadataUnsupported = -8,
        LicenseMetaDataUnsupported = LicenseMetadataUnsupported,
        RegistrationHardLimitReached = -9,
        HardLimitReached = RegistrationHardLimitReached,
        ErrSeatLimit = -10,
        ErrExceededSeatLimit = ErrSeatLimit,
        SeatLimitReached = ErrSeatLimit,
        LicenseDisabled = -11,
        DisabledLicense = LicenseDisabled,
        LicenseExpired = -12,
        UnlockFailed = -13,
        LieDetectorDetectedConfigFile = -14,
        ImportedKeysMissingRequiredField = -15,
        LicensePoliciesServiceFailure = -16,
        RegistrationKeyInTestMode = -17,
        TrustedTimeFailure = -18,
        UnhandledServerExceptionDescribed = -19
    }
}
