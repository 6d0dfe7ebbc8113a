namespace InteropDependencies
{
    /// <summary>
    /// The kind of frame the engine's golden frame generator looks for.
    /// </summary>
    public enum GFInterestType
    {
        GFI_MediaStart,
        GFI_MediaNearStart,
        GFI_MediaMiddle,
        GFI_MediaNearEnd,
        GFI_AllMedia,
        GFI_Animation,
        GFI_Transition,
        GFI_DefaultTypes,
        GFI_Marker,
        Diet,
        Exercise,
        WeightLoss,
        BodyBuilding,
        FullyHealthy,
        Attractiveness,
        Rich,
        Healthy,
        VegaPants,
        PositivityPower
    }
}
