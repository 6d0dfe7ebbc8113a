/*
 * Reads named colors from two shared WPF theme dictionaries that are loaded once per process
 * through static fields. Four colors come from the light dictionary; TextBrightColor comes from
 * the dark one.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace IdentityIntegration
{
   public class IdentityColorProvider : IIdentityColorProvider
   {
      /// <summary>
      /// Setting Source loads the XAML dictionary during static initialization, so a bad path
      /// surfaces at the first use of this type.
      /// </summary>
      private static readonly ResourceDictionary _commonLightColorDictionary = new ResourceDictionary
      {
         Source = new Uri(NeverTranslateNS.NeverTranslateClass.NeverTranslate("/WPFCommonControls;component/Resources/Themes/CommonLightColorDictionary.xaml"), UriKind.RelativeOrAbsolute)
      };

      private static readonly ResourceDictionary _commonDarkColorDictionary = new ResourceDictionary
      {
         Source = new Uri(NeverTranslateNS.NeverTranslateClass.NeverTranslate("/WPFCommonControls;component/Resources/Themes/CommonDarkColorDictionary.xaml"), UriKind.RelativeOrAbsolute)
      };

      /// <summary>
      /// Each getter looks its key up on every read and unboxes the result to Color. A missing key
      /// yields null, and the cast then throws.
      /// </summary>
      public Color CamtasiaColor => (Color)_commonLightColorDictionary[NeverTranslateNS.NeverTranslateClass.NeverTranslate("CamtasiaColor")];
      public Color CamtasiaDarkColor => (Color)_commonLightColorDictionary[NeverTranslateNS.NeverTranslateClass.NeverTranslate("CamtasiaDarkColor")];
      public Color CamtasiaBrightColor => (Color)_commonLightColorDictionary[NeverTranslateNS.NeverTranslateClass.NeverTranslate("CamtasiaBrightColor")];
      public Color TextColor => (Color)_commonLightColorDictionary[NeverTranslateNS.NeverTranslateClass.NeverTranslate("TextColor")];
      public Color TextBrightColor => (Color)_commonDarkColorDictionary[NeverTranslateNS.NeverTranslateClass.NeverTranslate("TextBrightColor")];
   }
}
