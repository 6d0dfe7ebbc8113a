/*
 * Forwards splash-message requests to SplashScreenHelper behind the ISplashScreenWrapper
 * interface.
 */
using System.Diagnostics.CodeAnalysis;

namespace WPFCamtasia
{
    [ExcludeFromCodeCoverage]
    public class SplashScreenWrapper : ISplashScreenWrapper
    {
        public void ShowText(SplashMessage message)
        {
            SplashScreenHelper.ShowText(message);
        }
    }
}
