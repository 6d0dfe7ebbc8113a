/*
 * Builds onboarding tooltip view models, mostly by asking the onboarding gate for the content
 * string of a tool, button or tip and wrapping it in a new OnboardingToolTipViewModel. Nothing is
 * cached: each call creates a fresh view model. Two methods skip the gate and wrap content that
 * the caller supplies.
 */
using InteropDependencies;
using InteropDependencies.Onboarding;
using System;
using WPFSharedFiles.Services;

namespace WPFCommonFiles.Onboarding;
/// <summary>
/// Factory for creating OnboardinToolTipViewModel.
/// </summary>
public class OnboardingTooltipViewModelFactory : IOnboardingTooltipViewModelFactory
{

   private readonly IOnboardingGate _onboardingGate;

   public OnboardingTooltipViewModelFactory(IOnboardingGate onboardingGate)
   {
      _onboardingGate = onboardingGate ?? throw new ArgumentNullException(nameof(onboardingGate));
   }

   /// <summary>
   /// Creates an OnboardingToolTipViewModel for tools that require onboarding assistance.
   /// </summary>
   /// <returns>ViewModel passed to onboarding tooltips</returns>
   public OnboardingToolTipViewModel? CreateOnboardingToolTipForTool(ToolMode toolmode)
   {
      string tool = _onboardingGate.GetOnboardingTooltipForTool(toolmode);

      // Null or empty content from the gate yields null rather than an empty tooltip, so callers
      // must check the result before binding it.
      return string.IsNullOrEmpty(tool) ? null : new OnboardingToolTipViewModel(tool);
   }

   /// <summary>
   /// Creates an OnboardingToolTipViewModel with the specified content.
   /// </summary>
   /// <param name="sourceContent">The content to display in the tooltip.</param>
   /// <returns>ViewModel passed to onboarding tooltips</returns>
   public OnboardingToolTipViewModel CreateOnboardingToolTipWithSourceContent(string sourceContent)
   {
      return new OnboardingToolTipViewModel(sourceContent);
   }

   public OnboardingToolTipViewModel CreateOnboardingToolTipForExportButton()
   {
      // Unlike the tool case, the button and tip methods wrap whatever the gate returns, including
      // null or empty content, without checking it.
      return new OnboardingToolTipViewModel(_onboardingGate.GetOnboardingTooltipForExportButton());
   }

   public OnboardingToolTipViewModel CreateOnboardingToolTipForGenerateAudioButton()
   {
      return new OnboardingToolTipViewModel(_onboardingGate.GetOnboardingTooltipForGenerateAudioButton());
   }

   public OnboardingToolTipViewModel CreateOnboardingToolTipForGenerateScriptButton()
   {
      return new OnboardingToolTipViewModel(_onboardingGate.GetOnboardingTooltipForGenerateScriptButton());
   }

   public OnboardingToolTipViewModel CreateOnboardingToolTipForOnboardingToggleButton()
   {
      return new OnboardingToolTipViewModel(_onboardingGate.GetOnboardingTooltipForOnboardingToggleButton());
   }

   public OnboardingToolTipViewModel CreateOnboardingToolTipForInitialTip()
   {
      return new OnboardingToolTipViewModel(_onboardingGate.GetOnboardingTooltipForInitialTip());
   }

     /// <summary>
     /// Gives the same result as CreateOnboardingToolTipWithSourceContent, but this method is not
     /// declared on IOnboardingTooltipViewModelFactory.
     /// </summary>
     public OnboardingToolTipViewModel CreateOnboardingToolTipForMedia(string sourceContent)
   {
      return new OnboardingToolTipViewModel(sourceContent);
   }

   public OnboardingToolTipViewModel CreateEditAsTextOnboardingToolTipViewModel()
   {
      return new OnboardingToolTipViewModel(_onboardingGate.GetEditAsTextOnboardingTooltip());
   }
}
