/*
 * Code-behind for a user control that hosts onboarding tooltip content in a web view and gives
 * that view a way to dismiss the tooltip. OnLoaded builds a dismissal action from the Popup and
 * OnboardingToolTips dependency properties and hands it to the web view's scripting object.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace WPFCommonFiles.Onboarding
{
   /// <summary>
   /// Interaction logic for OnboardingToolTipUIContent.xaml
   /// </summary>
   public partial class OnboardingToolTipUIContent : UserControl
   {
      public static readonly DependencyProperty PopupProperty =
         DependencyProperty.Register(nameof(Popup), typeof(Popup), typeof(OnboardingToolTipUIContent));

      public Popup Popup
      {
         get => (Popup)GetValue(PopupProperty);
         set => SetValue(PopupProperty, value);
      }

      public static readonly DependencyProperty OnboardingToolTipsProperty =
         DependencyProperty.Register(nameof(OnboardingToolTips), typeof(IOnboardingToolTips), typeof(OnboardingToolTipUIContent));

      public IOnboardingToolTips OnboardingToolTips
      {
         get => (IOnboardingToolTips)GetValue(OnboardingToolTipsProperty);
         set => SetValue(OnboardingToolTipsProperty, value);
      }

      public OnboardingToolTipUIContent()
      {
         InitializeComponent();

         Loaded += OnLoaded;
      }

      private void OnLoaded(object sender, RoutedEventArgs e)
      {
         // The popup is captured once, at load, so a Popup value set after Loaded is not seen by
         // the action, while OnboardingToolTips is read again each time the action runs.
         var popup = Popup;
         var stopTooltipFromShowingView = new Action(() =>
         {
            if (popup != null)
            {
               popup.IsOpen = false;
            }

            if (OnboardingToolTips != null)
            {
               OnboardingToolTips.ShowingInitialOnboardingToolTip = false;
            }
         }
      );

         // The action reaches the page through the WebBrowser ObjectForScripting property, wrapped
         // in an OnboardingToolTipObjectForScripting.
         OnboardingTipWebView.ObjectForScripting = new OnboardingToolTipObjectForScripting(stopTooltipFromShowingView);
      }
   }
}
