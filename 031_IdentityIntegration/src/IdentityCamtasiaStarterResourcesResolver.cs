/*
 * Builds the identity screens' body texts and button labels from localized resource strings. It
 * fills their placeholders with the product name, the base product name or the literal word Free.
 * Each property formats again on every read. The two continue-free button labels use the same
 * resource and arguments, so they always read the same.
 */
using System;
using UI.Interfaces;
using WPFElementsRes.Properties;

namespace IdentityIntegration
{
   public class IdentityCamtasiaStarterResourcesResolver : IIdentityResourcesResolver, IButtonLabelsProvider
   {
      public string WelcomeContentBodyText => string.Format(Resources.IDS_Welcome_Signin_Camtasia_Starter_BodyText, UI.Constants.Product_Name);

      public string SignedInWelcomeContentBodyText => string.Format(Resources.IDS_Continue_CamtasiaEditor_Free_BodyText, Array.Empty<string>());

      public string SubscriptionExpiredContentBodyText => string.Format(Resources.IDS_Subscription_Expired_Body_Text, UI.Constants.Product_Name_Base);

      public string StartProductFreeButtonLabel => string.Format(Resources.IDS_Open_CamtasiaEditor_Free_Button_Text, UI.Constants.Product_Name, "Free");

      public string SubscriptionExpiredContinueProductFreeButtonLabel => string.Format(Resources.IDS_Open_CamtasiaEditor_Free_Button_Text, UI.Constants.Product_Name, "Free");

      public string SubscriptionExpiredBuyButtonLabel => Resources.IDS_Subscription_Expired_Renew_Button_Text;

      public string NoNetworkConnectionUseProductFreeButtonLabel => string.Format(Resources.IDS_No_Network_Connection_CamtasiaEditor_Use_Button_Text, UI.Constants.Product_Name, "Free");
   }
}
