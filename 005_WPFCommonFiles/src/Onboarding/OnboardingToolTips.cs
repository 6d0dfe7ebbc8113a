/*
 * Supplies onboarding tooltip text, state and view models to the UI and to code behind the
 * resources gate. The constructor reads the show-tips flag from native config and subscribes to
 * three resource-request events. Each handler fills the event args with a new resources object
 * that holds back and next button text and zero or more pages of localized title, body and
 * redirect text for the requested tool, button or media. The ShowOnboardingToolTips setter writes
 * changes back to native config and records an analytics event. The view-model properties call the
 * tooltip factory on every read.
 */
namespace WPFCommonFiles.Onboarding;

using InteropDependencies;
using InteropDependencies.Analytics;
using InteropDependencies.Onboarding;
using InteropDependencies.Registry;
using InteropDependencies.Resources;
using System;
using System.Collections.Generic;
using WPFCommonViewModel.ViewModel;

/// <summary>
/// One instance serves two roles: it answers resource requests raised by the resources gate, and it
/// exposes tooltip state and view models for binding.
/// </summary>
public class OnboardingToolTips : ViewModelBase, IOnboardingToolTips, IOnboardingToolTipProvider
{
   private readonly INativeConfigGate _nativeConfigGate;
   private readonly IOnboardingTooltipViewModelFactory _onboardingTooltipViewModelFactory;
   private readonly IResourcesGate _resourcesGate;
   private readonly IAnalyticsGate _analyticsGate;

   /// <summary>
   /// Mirrors the native ShowOnboardingTips config value; it is loaded once in the constructor and
   /// written back only through the ShowOnboardingToolTips setter.
   /// </summary>
   private bool _showOnboardingToolTips;
   /// <summary>
   /// Kept only in memory; changes to it reach neither config nor analytics.
   /// </summary>
   private bool _showingInitialOnboardingToolTip;

   /// <summary>
   /// All four dependencies are required; a null one throws ArgumentNullException before any config
   /// is read or any event is subscribed.
   /// </summary>
   public OnboardingToolTips(INativeConfigGate nativeConfigGate, IOnboardingTooltipViewModelFactory onboardingTooltipViewModelFactory, IResourcesGate resourcesGate, IAnalyticsGate analyticsGate)
   {
      _nativeConfigGate = nativeConfigGate ?? throw new ArgumentNullException(nameof(nativeConfigGate));
      _onboardingTooltipViewModelFactory = onboardingTooltipViewModelFactory ?? throw new ArgumentNullException(nameof(onboardingTooltipViewModelFactory));
      _resourcesGate = resourcesGate ?? throw new ArgumentNullException(nameof(resourcesGate));
      _analyticsGate = analyticsGate ?? throw new ArgumentNullException(nameof(analyticsGate));

      // Read a single time, so changes that other code later makes to native config are not
      // reflected in this property.
      _showOnboardingToolTips = _nativeConfigGate.GetNativeConfigBoolValue(NativeConfigType.ShowOnboardingTips);

      // Each handler gives its answer by assigning a new resources object to the event args, which
      // the raiser can read once the event completes.
      _resourcesGate.RetrieveOnboardingToolResources += OnRetrieveOnboardingToolResources;
      _resourcesGate.RetrieveOnboardingButtonResources += OnRetrieveOnboardingButtonResources;
      _resourcesGate.RetrieveOnboardingMediaResources += OnRetrieveOnboardingMediaResources;
   }

   /// <summary>
   /// Answers a tool-mode request with exactly one page for Annotate, Transitions or Audio; any
   /// other mode gets back and next button text but no pages.
   /// </summary>
   private void OnRetrieveOnboardingToolResources(object sender, OnboardingTipToolResourcesEventArgs e)
   {
      // A new resources object replaces any value the args already held, so back and next text are
      // set for every request, whether or not the mode matches.
      e.OnboardingToolTipResources = new OnboardingToolTipResources()
      {
         BackButtonText = WPFElementsRes.Properties.Resources.IDS_Back,
         NextButtonText = WPFElementsRes.Properties.Resources.IDS_Next
      };

      // Each matched case adds one page with its own title and body and the shared redirect text.
      switch (e.ToolMode)
      {
         case ToolMode.Annotate:
            var annotationContent = new OnboardingToolTipContent()
            {
               Title = WPFElementsRes.Properties.Resources.IDS_OnboardingTip_AnnotationTool_Title,
               Body = WPFElementsRes.Properties.Resources.IDS_OnboardingTip_AnnotationTool_Body,
               RedirectText = WPFElementsRes.Properties.Resources.IDS_OnboardingTip_RedirectText
            };
            e.OnboardingToolTipResources.Contents.Add(annotationContent);
            break;
         case ToolMode.Transitions:
            var transitionContent = new OnboardingToolTipContent()
            {
               Title = WPFElementsRes.Properties.Resources.IDS_OnboardingTip_TransitionTool_Title,
               Body = WPFElementsRes.Properties.Resources.IDS_OnboardingTip_TransitionTool_Body,
               RedirectText = WPFElementsRes.Properties.Resources.IDS_OnboardingTip_RedirectText
            };
            e.OnboardingToolTipResources.Contents.Add(transitionContent);
            break;
         case ToolMode.Audio:
            var audioContent = new OnboardingToolTipContent()
            {
               Title = WPFElementsRes.Properties.Resources.IDS_OnboardingTip_AudioEffectsTool_Title,
               Body = WPFElementsRes.Properties.Resources.IDS_OnboardingTip_AudioEffectsTool_Body,
               RedirectText = WPFElementsRes.Properties.Resources.IDS_OnboardingTip_RedirectText
            };
            e.OnboardingToolTipResources.Contents.Add(audioContent);
            break;
         // Unlisted tool modes are still answered, with an empty page list.
         default:
            break;
      }
   }

   /// <summary>
   /// Answers a button request by gathering pages into a local list and appending them once at the
   /// end; a button value with no branch adds nothing.
   /// </summary>
   private void OnRetrieveOnboardingButtonResources(object sender, OnboardingTipButtonResourcesEventArgs e)
   {
      e.OnboardingToolTipResources = new OnboardingToolTipResources()
      {
         BackButtonText = WPFElementsRes.Properties.Resources.IDS_Back,
         NextButtonText = WPFElementsRes.Properties.Resources.IDS_Next
      };

      var contents = new List<OnboardingToolTipContent>();

      // Export, GenerateAudio and GenerateScript give one page each, OnboardingToggleButton gives
      // one page plus a button label, and EditAsText gives three pages.
      if (e.OnboardingTipButton == OnboardingTipButton.Export)
      {
         var content = new OnboardingToolTipContent()
         {
            Title = WPFElementsRes.Properties.Resources.IDS_OnboardingTip_Export_Title,
            Body = WPFElementsRes.Properties.Resources.IDS_OnboardingTip_Export_Body,
            RedirectText = WPFElementsRes.Properties.Resources.IDS_OnboardingTip_RedirectText
         };
         contents.Add(content);
      }
      else if (e.OnboardingTipButton == OnboardingTipButton.GenerateAudio)
      {
         var content = new OnboardingToolTipContent()
         {
            Title = WPFElementsRes.Properties.Resources.IDS_OnboardingTip_GenerateAudio_Title,
            Body = WPFElementsRes.Properties.Resources.IDS_OnboardingTip_GenerateAudio_Body,
            RedirectText = WPFElementsRes.Properties.Resources.IDS_OnboardingTip_RedirectText
         };
         contents.Add(content);
      }
      else if (e.OnboardingTipButton == OnboardingTipButton.GenerateScript)
      {
         var content = new OnboardingToolTipContent()
         {
            Title = WPFElementsRes.Properties.Resources.IDS_OnboardingTip_GenerateScript_Title,
            Body = WPFElementsRes.Properties.Resources.IDS_OnboardingTip_GenerateScript_Body,
            RedirectText = WPFElementsRes.Properties.Resources.IDS_OnboardingTip_RedirectText
         };
         contents.Add(content);
      }
      else if (e.OnboardingTipButton == OnboardingTipButton.OnboardingToggleButton)
      {
         // Only this branch sets ButtonText; every other request leaves it as the resources object
         // was constructed.
         e.OnboardingToolTipResources.ButtonText = WPFElementsRes.Properties.Resources.IDS_Onboarding_GotIt;
         // string.Format puts the product name into each {0} placeholder; a resource string with
         // no placeholder comes back unchanged, and one using {1} or higher would throw
         // FormatException.
         var content = new OnboardingToolTipContent()
         {
            Title = string.Format(WPFElementsRes.Properties.Resources.IDS_OnboardingTip_OnboardingToggleButton_Title, "Camtasia Editor"),
            Body = string.Format(WPFElementsRes.Properties.Resources.IDS_OnboardingTip_OnboardingToggleButton_Body, "Camtasia Editor"),
            RedirectText = string.Format(WPFElementsRes.Properties.Resources.IDS_OnboardingTip_OnboardingToggleButton_RedirectText, "Camtasia Editor")
         };
         contents.Add(content);
      }
      else if (e.OnboardingTipButton == OnboardingTipButton.EditAsText)
      {
         // Pages appear in list order: the first body is used as stored, the second is formatted
         // with the Audiate name and the third with the Camtasia Editor name.
         var content1 = new OnboardingToolTipContent()
         {
            Title = WPFElementsRes.Properties.Resources.IDS_OnboardingTip_EditAsText_Title1,
            Body = WPFElementsRes.Properties.Resources.IDS_OnboardingTip_EditAsText_Body1,
            RedirectText = WPFElementsRes.Properties.Resources.IDS_OnboardingTip_RedirectText
         };

         var content2 = new OnboardingToolTipContent()
         {
            Title = WPFElementsRes.Properties.Resources.IDS_OnboardingTip_EditAsText_Title2,
            Body = string.Format(WPFElementsRes.Properties.Resources.IDS_OnboardingTip_EditAsText_Body2, "Audiate"),
            RedirectText = WPFElementsRes.Properties.Resources.IDS_OnboardingTip_RedirectText
         };

         var content3 = new OnboardingToolTipContent()
         {
            Title = WPFElementsRes.Properties.Resources.IDS_OnboardingTip_EditAsText_Title3,
            Body = string.Format(WPFElementsRes.Properties.Resources.IDS_OnboardingTip_EditAsText_Body3, "Camtasia Editor"),
            RedirectText = WPFElementsRes.Properties.Resources.IDS_OnboardingTip_RedirectText
         };

         contents.AddRange(new[] { content1, content2, content3 });
      };
      // Adds zero to three pages; for example, EditAsText appends three and an unmatched button
      // appends none.
      e.OnboardingToolTipResources.Contents.AddRange(contents);
   }

   /// <summary>
   /// Answers a media request: ImportMedia gets two pages, RevMedia gets three, and any other media
   /// value gets button text with no pages.
   /// </summary>
   private void OnRetrieveOnboardingMediaResources(object sender, OnboardingTipMediaResourcesEventArgs e)
   {
      e.OnboardingToolTipResources = new OnboardingToolTipResources()
      {
         BackButtonText = WPFElementsRes.Properties.Resources.IDS_Back,
         NextButtonText = WPFElementsRes.Properties.Resources.IDS_Next
      };

      if (e.OnboardingTipMedia == OnboardingTipMedia.ImportMedia)
      {
         var content1 = new OnboardingToolTipContent()
         {
            Title = WPFElementsRes.Properties.Resources.IDS_OnboardingTip_Group_Title1,
            Body = WPFElementsRes.Properties.Resources.IDS_OnboardingTip_Group_Body1,
            RedirectText = WPFElementsRes.Properties.Resources.IDS_OnboardingTip_RedirectText

         };

         var content2 = new OnboardingToolTipContent()
         {
            Title = WPFElementsRes.Properties.Resources.IDS_OnboardingTip_Group_Title2,
            Body = WPFElementsRes.Properties.Resources.IDS_OnboardingTip_Group_Body2,
            RedirectText = WPFElementsRes.Properties.Resources.IDS_OnboardingTip_RedirectText
         };

         e.OnboardingToolTipResources.Contents.AddRange(new[] { content1, content2 });
      }
      else if (e.OnboardingTipMedia == OnboardingTipMedia.RevMedia)
      {
         // Only the first RevMedia body is formatted, with the Camtasia name; the second and third
         // bodies use their strings as stored.
         var content1 = new OnboardingToolTipContent()
         {
            Title = WPFElementsRes.Properties.Resources.IDS_OnboardingTip_RevMedia_Title1,
            Body = string.Format(WPFElementsRes.Properties.Resources.IDS_OnboardingTip_RevMedia_Body1, "Camtasia"),
            RedirectText = WPFElementsRes.Properties.Resources.IDS_OnboardingTip_RedirectText

         };

         var content2 = new OnboardingToolTipContent()
         {
            Title = WPFElementsRes.Properties.Resources.IDS_OnboardingTip_RevMedia_Title2,
            Body = WPFElementsRes.Properties.Resources.IDS_OnboardingTip_RevMedia_Body2,
            RedirectText = WPFElementsRes.Properties.Resources.IDS_OnboardingTip_RedirectText
         };


         var content3 = new OnboardingToolTipContent()
         {
            Title = WPFElementsRes.Properties.Resources.IDS_OnboardingTip_RevMedia_Title3,
            Body = WPFElementsRes.Properties.Resources.IDS_OnboardingTip_RevMedia_Body3,
            RedirectText = WPFElementsRes.Properties.Resources.IDS_OnboardingTip_RedirectText
         };
         e.OnboardingToolTipResources.Contents.AddRange(new[] { content1, content2, content3 });
      }
   }

   /// <summary>
   /// Bound setting that both persists the user's choice and reports it to analytics.
   /// </summary>
   public bool ShowOnboardingToolTips
   {
      get => _showOnboardingToolTips;
      set
      {
         // The config write and the analytics tracking run only when SetProperty returns true, so
         // native config and the tracked event follow the in-memory flag together.
         if (SetProperty(ref _showOnboardingToolTips, value))
         {
            // Config is written before the event is tracked; for example, setting true stores
            // ShowOnboardingTips as true and then tracks OnboardingTipsOn, while setting false
            // tracks OnboardingTipsOff.
            _nativeConfigGate.SetNativeConfigBoolValue(NativeConfigType.ShowOnboardingTips, value);
            _analyticsGate.Track(CamtasiaGeneration.Analytics.AnalyticsCategoryTypes.Onboarding, value ? CamtasiaGeneration.Analytics.AnalyticsEventTypes.OnboardingTipsOn : CamtasiaGeneration.Analytics.AnalyticsEventTypes.OnboardingTipsOff);
         }
      }
   }

   /// <summary>
   /// The tooltip content control in this document sets this to false when its dismissal action
   /// runs.
   /// </summary>
   public bool ShowingInitialOnboardingToolTip
   {
      get => _showingInitialOnboardingToolTip;
      set => SetProperty(ref _showingInitialOnboardingToolTip, value);
   }

   /// <summary>
   /// Can return null, because the factory in this document returns null when the onboarding gate
   /// gives no content for the mode; bindings must handle a missing view model.
   /// </summary>
   public OnboardingToolTipViewModel GetOnboardingToolTipForTool(ToolMode toolmode)
   {
      return _onboardingTooltipViewModelFactory.CreateOnboardingToolTipForTool(toolmode);
   }

   /// <summary>
   /// Each read of this property and the view-model properties after it calls the factory again,
   /// which fetches content from the gate and builds a new instance, so two reads never return the
   /// same object.
   /// </summary>
   public OnboardingToolTipViewModel ExportButtonOnboardingToolTipVM
   {
      get => _onboardingTooltipViewModelFactory.CreateOnboardingToolTipForExportButton();
   }

   public OnboardingToolTipViewModel GenerateAudioButtonOnboardingToolTipVM
   {
      get => _onboardingTooltipViewModelFactory.CreateOnboardingToolTipForGenerateAudioButton();
   }

   public OnboardingToolTipViewModel GenerateScriptButtonOnboardingToolTipVM
   {
      get => _onboardingTooltipViewModelFactory.CreateOnboardingToolTipForGenerateScriptButton();
   }

   public OnboardingToolTipViewModel OnboardingTipsToggleButtonOnboardingToolTipVM
   {
      get => _onboardingTooltipViewModelFactory.CreateOnboardingToolTipForOnboardingToggleButton();
   }

   public OnboardingToolTipViewModel OnboardingTipsInitialOnboardingToolTipVM
   {
      get => _onboardingTooltipViewModelFactory.CreateOnboardingToolTipForInitialTip();
   }

   public OnboardingToolTipViewModel EditAsTextOnboardingToolTipViewModel
   {
      get => _onboardingTooltipViewModelFactory.CreateEditAsTextOnboardingToolTipViewModel();
   }
}
