/*
 * Constructs and discards one object or value from each of four external libraries, so this
 * assembly's code holds a reference to each of them.
 */
namespace WPFTimeline
{
    public class InteropNuGetPackageResolver
    {
        public InteropNuGetPackageResolver()
        {
             // WPFCommonControls
            new WPFCommonControls.Themes.ThemeDictionary();

            // RestSharp
            new RestSharp.Http();

            // ObsaDex.CloudServices.Api
            var scope = ObsaDex.CloudServices.Api.ApiScopes.AssetsModify;

            // WPFCommonViewModel
            new WPFCommonViewModel.Command.RelayCommand(() => { return; });
        }
    }
}
