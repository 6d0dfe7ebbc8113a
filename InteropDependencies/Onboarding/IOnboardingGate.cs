namespace InteropDependencies.Onboarding
{
    /// <summary>
    /// Gate through which the engine supplies the onboarding tip content for tools and buttons;
    /// an empty string means there is no tip.
    /// </summary>
    public interface IOnboardingGate
    {
        string GetOnboardingTooltipForTool(ToolMode toolMode);

        string GetOnboardingTooltipForExportButton();

        string GetOnboardingTooltipForGenerateAudioButton();

        string GetOnboardingTooltipForGenerateScriptButton();

        string GetOnboardingTooltipForOnboardingToggleButton();

        string GetOnboardingTooltipForInitialTip();

        string GetEditAsTextOnboardingTooltip();
    }
}
