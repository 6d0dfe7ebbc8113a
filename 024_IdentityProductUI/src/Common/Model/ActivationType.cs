namespace Identity.Product.Common.Model
{
    /// <summary>
    /// How the licence was activated; DeviceBased activations get the passive expiry window.
    /// </summary>
    public enum ActivationType
    {
        KeyActivation,
        DeviceBased,
    }
}
