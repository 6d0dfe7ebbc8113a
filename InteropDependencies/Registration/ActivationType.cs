namespace InteropDependencies.Registration
{
    /// <summary>
    /// How the current licence was activated.
    /// </summary>
    public enum ActivationType
    {
        KeyActivation,
        SerialNumberActivation,
        CertificateActivation,
        SubscriptionActivation,
        Volume
    }
}
