/*
 * A trial manager with fixed answers: extending always reports true, resetting always reports
 * false, and the other two calls do nothing.
 */
using Identity.Product.UI.Interfaces;

namespace IdentityIntegration
{
   public class CamtasiaStarterTrialManager : ITrialManager
   {
      public void ContinueLimitedAccess()
      {
      }

      public bool ExtendTrial()
      {
         return true;
      }

      public void OnTrialWelcomeComplete()
      {
      }

      public bool TrialReset()
      {
         return false;
      }
   }
}
